/*
 * Holds one graph node; runners cast Node to IFlowNode before use.
 */
namespace Fenratro.Flow
{
    public class FlowNodeEntry
    {
        public object Node { get; set; }
    }
}
