namespace Fenratro.Data
{
    public enum CharacterUpgradablePropertyTable
    {
        Str,
    }
}
