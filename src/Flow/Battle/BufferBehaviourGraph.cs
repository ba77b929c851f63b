namespace Fenratro.Flow.Battle
{
    /// <summary>
    /// A buffer's effect graph (Buffer table), in the same JSON form as BaseFlowGraph.
    /// </summary>
    public class BufferBehaviourGraph : BaseFlowGraph
    {
    }
}
