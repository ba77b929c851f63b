using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Utility;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// A unit that the game plays takes its turn: MoveAI picks a cell of its move range; it walks
    /// there, then ends.
    /// </summary>
    public class AIAction : BattleState
    {
        /// <summary>
        /// Seconds an AI unit takes before it acts.
        /// </summary>
        private const float ThinkTime = 0.5f;

        protected override async void OnEnable()
        {
            base.OnEnable();
            WuxiaUnit unit = SelectedUnit;
            List<WuxiaCell> moveRange = unit.IsMoved ? new List<WuxiaCell>() : Manager.GetMoveRange(unit);
            var ai = new MoveAI(fsm);
            ai.Current = unit;
            AICheckInfo check = ai.Evaluate(moveRange);
            await ThinkTime;
            if (fsm.enabledState != this)
                return;

            if (check != null && check.path.HasData())
            {
                await Walk(unit, check.moveEnd, check.path);
                fsm.OnBattleEvent(BattleEventToggleTime.EndMove);
                if (fsm.WinLose.Type != WinLoseType.None)
                {
                    SendEvent(BattleStateMachine.ENDBATTLE);
                    return;
                }
            }

            SendEvent(BattleStateMachine.ENDUNIT);
        }

        private static Task Walk(WuxiaUnit unit, WuxiaCell cell, List<WuxiaCell> path)
        {
            var done = new TaskCompletionSource<bool>();
            Action onEnd = null;
            onEnd = () =>
            {
                unit.OnMoveEnd -= onEnd;
                done.SetResult(true);
            };
            unit.OnMoveEnd += onEnd;
            unit.Move(cell, path);
            return done.Task;
        }
    }
}
