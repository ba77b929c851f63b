namespace Fenratro.Data
{
    /// <summary>
    /// The four upgradable properties that nurturance, growth and rewards raise.
    /// </summary>
    public enum CharacterUpgradableProperty
    {
        Str,
        Vit,
        Dex,
        Spi,
    }
}
