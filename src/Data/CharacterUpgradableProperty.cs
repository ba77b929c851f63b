namespace Fenratro.Data
{
    public enum CharacterUpgradableProperty
    {
        None,
    }
}
