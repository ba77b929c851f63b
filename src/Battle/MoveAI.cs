/*
 * Moves the unit to a random cell of its move range with no skill, adding the walk path the battle
 * manager finds from the unit's cell. An empty range gives null.
 */
using System.Collections.Generic;
using UnityEngine;
using Fenratro.Data;
using Fenratro.Utility;
using Fenratro.FSM.Battle;
using System.Linq;
using Fenratro.Hexagon;
using Fenratro.Battle;

namespace Fenratro.Battle
{
    public class MoveAI : BattleAI
    {
        private List<SkillTargetData> skillTargetDatas = new List<SkillTargetData>();

        public MoveAI(BattleStateMachine fsm) : base(fsm)
        {
        }

        public override AICheckInfo Evaluate(List<WuxiaCell> moveRange)
        {
            if (!moveRange.HasData()) return null;

            // Unity's integer Random.Range excludes its upper bound, so the index always lies
            // between 0 and Count - 1.
            int index = Random.Range(0, moveRange.Count);
            WuxiaCell target = moveRange[index];

            return new AICheckInfo()
            {
                skill = null,
                attackCell = null,
                moveEnd = target,
                path = fsm.BattleManager.GetWalkPath(current.Cell, target, moveRange, current.faction),
            };
        }
    }
}
