namespace Fenratro.Battle
{
    public enum DamageDirection
    {
        None,
    }
}
