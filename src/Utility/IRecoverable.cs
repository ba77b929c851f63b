/*
 * Generic interface whose implementers supply Revert for an item of type T.
 */
namespace Fenratro.Utility
{
    public interface IRecoverable<T>
    {
        void Revert(T item);
    }
}
