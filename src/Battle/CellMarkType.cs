/*
 * The kinds of marking that a battle cell can carry.
 */
namespace Fenratro.Battle
{
    public enum CellMarkType
    {
        Highlighted,
        WalkPath,
        MoveRange,
        AbilityRange,
        AbilityTarget,
    }
}
