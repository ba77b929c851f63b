/*
 * Props type enum whose only declared value is None.
 */
namespace Fenratro.Data
{
    public enum PropsType
    {
        None,
    }
}
