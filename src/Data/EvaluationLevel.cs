namespace Fenratro.Data
{
    public enum EvaluationLevel
    {
        None,
    }
}
