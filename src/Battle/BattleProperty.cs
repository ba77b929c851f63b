/*
 * A unit's stats, read by index; each name becomes a damage-formula variable, with Attack and
 * Defense replaced.
 */
namespace Fenratro.Battle
{
    public enum BattleProperty
    {
        Max_HP,
        HP,
        Max_MP,
        MP,
        Attack,
        Defense,
        Hit,
        Move,
        Counter,
        Dodge,
        Critical,
        Parry,
    }
}
