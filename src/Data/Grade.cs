/*
 * Grade enum whose only declared value is None.
 */
namespace Fenratro.Data
{
    public enum Grade
    {
        None,
    }
}
