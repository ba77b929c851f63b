/*
 * Declares only None, so a default BookTab, being 0, is None.
 */
namespace Fenratro.Data
{
    public enum BookTab
    {
        None,
    }
}
