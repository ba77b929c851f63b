using Fenratro.Data;

namespace Fenratro.Flow.Battle
{
    /// <summary>
    /// Starts a part of a battle schedule: the nodes after it, up to the next toggle, run once,
    /// at its time of the battle (in its turn when Turn is above 0).
    /// </summary>
    [System.Serializable]
    [Description("事件/戰鬥時機")]
    public class BattleEventToggle : FlowNode<Status>
    {
        [InputField("時機")]
        public BattleEventToggleTime Time;

        [InputField("第幾回合")]
        public int Turn;

        public bool IsDue(BattleEventToggleTime time, int turn)
        {
            return Time == time && (Turn <= 0 || Turn == turn);
        }

        public override Status GetValue()
        {
            return Status.Success;
        }
    }
}
