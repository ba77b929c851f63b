namespace Fenratro.Data
{
    /// <summary>
    /// How a skill's coefficient applies: 0 adds, 1 multiplies.
    /// </summary>
    public enum Algorithm
    {
        Addition,
        Multiplication,
    }
}
