namespace Fenratro.Data
{
    public enum CharacterProperty
    {
        HP,
        MP,
        Max_HP,
        Max_MP,
    }
}
