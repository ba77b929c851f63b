/*
 * Nurturance function values: None is zero and Firend is one.
 */
namespace Fenratro.Data
{
    public enum NurturanceFunction
    {
        None,
        Firend,
    }
}
