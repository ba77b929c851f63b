namespace Fenratro.Flow.Battle
{
    /// <summary>
    /// A battle schedule graph (BattleSchedule table), in the same JSON form as BaseFlowGraph.
    /// </summary>
    public class BattleBehaviourGraph : BaseFlowGraph
    {
    }
}
