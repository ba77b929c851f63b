using System.Collections.Generic;
using Fenratro.Data;
using Fenratro.FSM.Battle;

namespace Fenratro.Battle
{
    /// <summary>
    /// Plays a unit whose reaching an exit loses the battle for the other side: it walks to the
    /// cell of its range nearest the nearest exit (the first such cell on ties).
    /// </summary>
    public class EscapeAI : BattleAI
    {
        public EscapeAI(BattleStateMachine fsm) : base(fsm)
        {
        }

        public override bool GetUseCondition(WuxiaUnit unit, List<WuxiaUnit> enemyList)
        {
            return fsm.BattleManager.BattleWinLose.Lose.Exists(node =>
                (node.Type == WinLoseOption.CharacterExit && node.Value1 == unit.info.Id)
                || (node.Type == WinLoseOption.FactionExit && (Faction)(int)node.Value1 == unit.faction));
        }

        public override AICheckInfo Evaluate(List<WuxiaCell> moveRange)
        {
            WuxiaCell exit = GetNearestExit();
            return exit == null ? null : SkillAI.WalkToward(fsm.BattleManager, current, moveRange, new[] { exit });
        }
    }
}
