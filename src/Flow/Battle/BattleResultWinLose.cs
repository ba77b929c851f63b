using Fenratro.Battle;

namespace Fenratro.Flow.Battle
{
    /// <summary>
    /// Base of the schedule nodes that change the win and lose nodes of WuxiaBattleManager's
    /// battle: the node with id WinLoseID.
    /// </summary>
    public class BattleResultWinLose
    {
        public string WinLoseID;
        public WuxiaBattleManager WuxiaBattleManager { get; set; }

        public virtual Status GetValue()
        {
            return Status.Success;
        }
    }
}
