/*
 * The two ways a pool grows when no copy is left.
 */
namespace Fenratro.Creator
{
    public enum PoolInflationType
    {
        INCREMENT,
        DOUBLE,
    }
}
