/*
 * Ending state for one unit's action. It fires the EndUnit battle event and closes menus. The
 * selected unit then either finishes its turn or, while it still has InfiniteAction, restarts its
 * turn. Unless a scripted event took over, OnUnitEnd optionally waits, checks win/lose, and sends
 * ENDTURN when the battle is decided or the current faction has no unit left to act. Otherwise it
 * picks the next unit and sends FINISHED.
 */
using Fenratro.Battle;
using Fenratro.UI;

namespace Fenratro.FSM.Battle
{
    internal class EndUnitEventArgs : System.EventArgs
    {
        /// <summary>
        /// Delay in seconds that OnUnitEnd waits before judging win/lose; any other event-args type
        /// skips the wait.
        /// </summary>
        public float AwaitTime = 0f;
    }

    /// <summary>
	/// 結束角色狀態，表演死亡或升級等演出後，進行勝敗判定，判定一回合是否結束。
	/// </summary>
    public class EndUnit : BattleState
    {
        protected override void OnEnable()
        {
            base.OnEnable();
            fsm.Time = Data.BattleEventToggleTime.EndUnit;
            fsm.OnBattleEvent(Data.BattleEventToggleTime.EndUnit);
            fsm.UI.CloseMenu();
            fsm.UI.CloseUnitInfo();
            // 玩家傳過來的選取角色
            if (SelectedUnit != null)
            {

                if (SelectedUnit[BattleLiberatedState.InfiniteAction] <= 0)
                {
                    SelectedUnit?.OnUnitEnd();
                    SelectedUnit?.OnTurnEnd();
                    SelectedUnit.OnBufferEvent(Data.BufferTiming.EndUnit);
                }
                else
                {
                    SelectedUnit?.OnTurnStart();
                }
            }

            // While a scripted event runs, the rest is deferred; OnEvent's OnEventFinish re-enters
            // this state with ENDUNIT.
            if (fsm.OnEvent)
                return;

            OnUnitEnd();
        }

        public async void OnUnitEnd()
        {
            if (fsm.eventArgs is EndUnitEventArgs eventArgs)
            {
                await AsyncTools.GetAwaiter(eventArgs.AwaitTime);
            }

            fsm.WinLose.CheckWinLose(Data.BattleEventToggleTime.EndUnit);

            if (fsm.WinLose.Type != WinLoseType.None)
            {
                SendEvent("ENDTURN");
                return;
            }

            if (CheckIsEndTurn())
            {
                SendEvent("ENDTURN");
                SelectedUnit = null;
            }
            else
            {
                if (SelectedUnit == null)
                    FirstUnitSelect();
                // If the unit chosen so far has already ended, FindNext(false) picks another.
                if (SelectedUnit.IsEndUnit)
                    SelectedUnit = FindNext(false);
                SendEvent("FINISHED");
            }
        }

        public bool CheckIsEndTurn()
        {
            // Starts true, so a faction with no units at all also counts as finished.
            bool check = true;
            for (int i = 0; i < fsm.WuxiaUnits.Count; i++)
            {
                if (fsm.WuxiaUnits[i].faction != fsm.CurrentFaction)
                {
                    continue;
                }
                if (!fsm.WuxiaUnits[i].IsEndUnit)
                {
                    check = false;
                    break;
                }
            }
            return check;
        }
    }
}
