/*
 * Manager class with no members; it holds no state or behaviour.
 */
namespace Fenratro.Manager
{
    public class EvaluationManager
    {
    }
}
