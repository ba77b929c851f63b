namespace Fenratro.Data
{
    /// <summary>
    /// Damage is a plain hit; the others are the special kinds the battle treats apart.
    /// </summary>
    public enum DamageType
    {
        Damage,
        ChangeElement,
        Heal,
        Throwing,
    }
}
