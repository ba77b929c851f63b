namespace Fenratro.Data
{
    /// <summary>
    /// The grades of an evaluation, best first.
    /// </summary>
    public enum EvaluationLevel
    {
        A,
        B,
        C,
    }
}
