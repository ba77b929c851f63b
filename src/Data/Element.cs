namespace Fenratro.Data
{
    /// <summary>
    /// The five elements of the battle units and cells; None has no element.
    /// </summary>
    public enum Element
    {
        None,
        Metal,
        Wood,
        Water,
        Fire,
        Earth,
    }
}
