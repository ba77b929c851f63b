/*
 * Declares only None, so a default ClickType, being 0, is None.
 */
namespace Fenratro.Data
{
    public enum ClickType
    {
        None,
    }
}
