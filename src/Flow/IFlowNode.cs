namespace Fenratro.Flow
{
    /// <summary>
    /// A node of a flow graph; the graph sets Graph (for its variables) before it runs GetValue.
    /// </summary>
    public interface IFlowNode
    {
        BaseFlowGraph Graph { get; set; }

        object GetValue();
    }
}
