/*
 * States counted on a unit; One_Shot at 1 or more sets a hit's damage to the defender's HP.
 */
namespace Fenratro.Battle
{
    public enum BattleLiberatedState
    {
        InfiniteAction,
        One_Shot,
    }
}
