namespace Fenratro.Data
{
    /// <summary>
    /// The battle properties of a character, in Battle.BattleProperty's order.
    /// </summary>
    public enum CharacterProperty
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
