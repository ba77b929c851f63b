using Fenratro.Battle;
using Newtonsoft.Json;

namespace Fenratro.Flow.Battle
{
    /// <summary>
    /// Base of the schedule nodes that change the win and lose nodes of a battle: the node with
    /// id WinLoseID, on the battle that the graph's variable "WuxiaBattleManager" holds.
    /// </summary>
    public abstract class BattleResultWinLose : FlowNode<Status>
    {
        public string WinLoseID;

        [JsonIgnore]
        public WuxiaBattleManager WuxiaBattleManager => Graph?.GetVariable<WuxiaBattleManager>(nameof(WuxiaBattleManager));
    }
}
