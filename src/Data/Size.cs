/*
 * Size values: S is zero and M is one.
 */
namespace Fenratro.Data
{
    public enum Size
    {
        S,
        M,
    }
}
