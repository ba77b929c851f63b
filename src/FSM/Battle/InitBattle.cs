using Fenratro.Battle;
using Fenratro.Data;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Builds the battle of the InitBattleEventArgs' id: grid, units, win/lose nodes, its
    /// scripted events and the mouse, then goes on to BeginBattle. A battle that cannot be built
    /// ends at once with BATTLE_END.
    /// </summary>
    public class InitBattle : BattleState
    {
        protected override void OnEnable()
        {
            base.OnEnable();
            var arg = fsm.eventArgs as InitBattleEventArgs;
            BattleArea area = Game.Data.Get<BattleArea>(arg?.BattleID);
            BattleGrid grid = Game.Data.Get<BattleGrid>(area?.BattleMap);
            if (grid == null)
            {
                Logger.LogError($"戰鬥 {arg?.BattleID} 沒有戰鬥區域或格子");
                Game.FSM.SendEvent("BATTLE_END");
                return;
            }

            Manager.Initialize(area, grid);
            foreach (WuxiaUnit unit in fsm.WuxiaUnits)
                unit.UnitDestroyed += fsm.OnUnitDestroyed;
            fsm.TurnChange += turn => fsm.WinLose.Turn = turn;
            fsm.BattleEvent += new BattleEventRunner(fsm, Game.Data.Get<BattleSchedule>(area.BattleSchedule)).OnBattleEvent;
            Game.UI.TouchController.OnMouseMove += fsm.OnMouseMove;
            Game.UI.TouchController.OnMouseDown += fsm.OnMouseDown;
            fsm.Turn = 0;
            SendEvent(BattleStateMachine.FINISHED);
        }
    }
}
