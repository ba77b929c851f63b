using Fenratro.Battle;
using Fenratro.Data;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Ends the current faction's turn and hands the next turn to the next faction; when the
    /// factions have gone round, the turn number grows. Then the win and lose nodes are checked.
    /// </summary>
    public class EndTurn : BattleState
    {
        protected override void OnEnable()
        {
            base.OnEnable();
            if (fsm.WinLose.Type != WinLoseType.None)
            {
                SendEvent(BattleStateMachine.ENDBATTLE);
                return;
            }

            BattleEventToggleTime time = fsm.CurrentFaction == Faction.Player
                ? BattleEventToggleTime.EndTurn
                : BattleEventToggleTime.EndAITurn;
            fsm.Time = time;
            fsm.OnBattleEvent(time);
            if (fsm.OnEvent)
                return;

            Faction next = BeginTurn.NextFaction(fsm, fsm.CurrentFaction);
            if (System.Array.IndexOf(BeginTurn.Order, next) <= System.Array.IndexOf(BeginTurn.Order, fsm.CurrentFaction))
                fsm.Turn++;
            fsm.CurrentFaction = next;
            fsm.WinLose.CheckWinLose(time);
            SendEvent(fsm.WinLose.Type == WinLoseType.None ? BattleStateMachine.FINISHED : BattleStateMachine.ENDBATTLE);
        }
    }
}
