namespace Fenratro.Data
{
    /// <summary>
    /// Whether a buffer helps (Positive) or harms (Negative) its unit.
    /// </summary>
    public enum BufferOriented
    {
        None,
        Positive,
        Negative,
    }
}
