namespace Fenratro.Flow
{
    /// <summary>
    /// Base of the action nodes: each does its work on Game.GameData and reports a Status.
    /// </summary>
    public abstract class FlowAction : FlowNode<Status>
    {
        /// <summary>
        /// The new amount for current under method: Multiply takes value as a percent of current.
        /// </summary>
        protected static int Apply(Method method, int current, int value)
        {
            switch (method)
            {
                case Method.Assign:
                    return value;
                case Method.Add:
                    return current + value;
                case Method.Sub:
                    return current - value;
                case Method.Multiply:
                    return current * value / 100;
                default:
                    return 0;
            }
        }
    }
}
