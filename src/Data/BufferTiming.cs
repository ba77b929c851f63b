/*
 * Holds one timing, EndUnit, the name BattleEventToggleTime also uses.
 */
namespace Fenratro.Data
{
    public enum BufferTiming
    {
        EndUnit,
    }
}
