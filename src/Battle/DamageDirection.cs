namespace Fenratro.Battle
{
    /// <summary>
    /// The side of the defender that an attack comes from.
    /// </summary>
    public enum DamageDirection
    {
        None,
        Front,
        Side,
        Back,
    }
}
