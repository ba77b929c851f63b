/*
 * Evaluation point enum whose only declared value is None.
 */
namespace Fenratro.Data
{
    public enum EvaluationPoint
    {
        None,
    }
}
