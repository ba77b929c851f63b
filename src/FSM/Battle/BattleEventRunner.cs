using System.Collections.Generic;
using System.Threading.Tasks;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Flow;
using Fenratro.Flow.Battle;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Runs the parts of the battle's schedule that are due at each toggle time: the machine
    /// waits in OnEvent while they run and resumes by fsm.Time on the next frame. The end of a
    /// move has no scripted part; it is where the win and lose nodes are checked.
    /// </summary>
    public class BattleEventRunner
    {
        private readonly BattleStateMachine fsm;
        private readonly List<FlowNodeEntry> nodes;
        private readonly HashSet<BattleEventToggle> done = new HashSet<BattleEventToggle>();

        public BattleEventRunner(BattleStateMachine fsm, BattleSchedule schedule)
        {
            this.fsm = fsm;
            nodes = schedule?.BattleSchedules?.List ?? new List<FlowNodeEntry>();
        }

        public void OnBattleEvent(BattleEventToggleTime time)
        {
            if (time == BattleEventToggleTime.EndMove)
            {
                fsm.WinLose.CheckWinLose(time);
                return;
            }

            var due = new List<FlowNodeEntry>();
            bool running = false;
            foreach (FlowNodeEntry entry in nodes)
            {
                if (entry.Node is BattleEventToggle toggle)
                    running = toggle.IsDue(time, fsm.Turn) && done.Add(toggle);
                else if (running)
                    due.Add(entry);
            }
            if (due.Count == 0)
                return;

            fsm.OnEvent = true;
            fsm.SendEvent(BattleStateMachine.ONEVENT, new ToggleTimeEventArgs { time = time });
            Run(due);
        }

        private async void Run(List<FlowNodeEntry> due)
        {
            var graph = new BattleBehaviourGraph { List = due };
            graph.SetVariable(nameof(WuxiaBattleManager), fsm.BattleManager);
            graph.GetValue();
            await Task.Yield();
            (fsm.CurrentState as OnEvent)?.OnEventFinish();
        }
    }
}
