namespace Fenratro.Data
{
    /// <summary>
    /// The times of a round's day, as RoundManager.CurrentTime holds them: a round begins at Day.
    /// </summary>
    public enum TimeType
    {
        None = 0,
        Day = 1,
        Night = 2,
    }
}
