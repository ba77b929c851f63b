/*
 * Props use time enum whose only declared value is None.
 */
namespace Fenratro.Data
{
    public enum PropsUseTime
    {
        None,
    }
}
