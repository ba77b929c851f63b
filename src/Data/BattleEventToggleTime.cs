/*
 * Names the moments of a battle, from its start through turns, units and moves to its end.
 */
namespace Fenratro.Data
{
    public enum BattleEventToggleTime
    {
        BeginBattle,
        BeginTurn,
        BeginUnit,
        EndMove,
        EndUnit,
        EndTurn,
        EndAITurn,
        EndBattle,
    }
}
