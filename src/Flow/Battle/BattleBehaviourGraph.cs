namespace Fenratro.Flow.Battle
{
    /// <summary>
    /// A battle schedule's flow graph.
    /// </summary>
    public class BattleBehaviourGraph : BaseFlowGraph
    {
    }
}
