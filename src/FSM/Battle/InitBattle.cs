using Fenratro.Battle;
using Fenratro.Data;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Builds the battle of the InitBattleEventArgs' id: grid, units, win/lose nodes, its
    /// scripted events and the mouse, then goes on to BeginBattle. InBattle has checked that
    /// the id has its area and grid.
    /// </summary>
    public class InitBattle : BattleState
    {
        protected override void OnEnable()
        {
            base.OnEnable();
            BattleArea area = Game.Data.Get<BattleArea>(((InitBattleEventArgs)fsm.eventArgs).BattleID);
            Manager.Initialize(area, Game.Data.Get<BattleGrid>(area.BattleMap));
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
