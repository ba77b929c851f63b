using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Utility;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// A unit that the game plays takes its turn: the first of its AIs that can play it (escape,
    /// then skills; else a random move) picks from its move range; it walks there, then uses the
    /// skill picked (PLAYABILITY) or ends.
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
            List<WuxiaUnit> enemies = fsm.WuxiaUnits.FindAll(other => unit.IsEnemy(other.faction));
            IBattleAI ai = Array.Find(new IBattleAI[] { new EscapeAI(fsm), new SkillAI(fsm) }, a => a.GetUseCondition(unit, enemies))
                ?? new MoveAI(fsm);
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

            if (check?.skill != null)
            {
                List<WuxiaUnit> defenders = Manager.GetSkillTargets(unit, Manager.GetSkillArea(unit.Cell, check.attackCell, check.skill), check.skill);
                if (defenders.Count > 0)
                {
                    SendEvent(BattleStateMachine.PLAYABILITY, new UnitPlayAbilityEventArgs
                    {
                        Attacker = unit,
                        Point = check.attackCell,
                        UseSkill = check.skill,
                        Defender = defenders,
                    });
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
