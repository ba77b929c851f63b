/*
 * How an action changes an amount; FlowAction.Apply maps Clear to 0.
 */
namespace Fenratro.Flow
{
    public enum Method
    {
        Assign,
        Add,
        Sub,
        Clear,
        Multiply,
    }
}
