namespace Fenratro.Data
{
    /// <summary>
    /// The upgradable property a skill or mantra asks for, in CharacterUpgradableProperty's order.
    /// </summary>
    public enum CharacterUpgradablePropertyTable
    {
        Str,
        Vit,
        Dex,
        Spi,
    }
}
