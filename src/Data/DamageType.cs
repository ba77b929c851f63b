namespace Fenratro.Data
{
    public enum DamageType
    {
        ChangeElement,
        Heal,
        Throwing,
    }
}
