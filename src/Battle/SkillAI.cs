using System.Collections.Generic;
using Fenratro.Data;
using Fenratro.FSM.Battle;
using Fenratro.Hexagon;
using Fenratro.Utility;

namespace Fenratro.Battle
{
    /// <summary>
    /// Uses the best of its skills within reach. From each cell it can stand on (its own or one of
    /// its move range), at each cell a skill reaches: a foe's scores 10 for each foe the skill hits
    /// and up to 1 more the more it strikes from behind; a hurt teammate's, for a heal, scores the
    /// HP it lacks. The first best wins. With no skill in reach it walks toward its nearest foe.
    /// </summary>
    public class SkillAI : BattleAI
    {
        public SkillAI(BattleStateMachine fsm) : base(fsm)
        {
        }

        public override bool GetUseCondition(WuxiaUnit unit, List<WuxiaUnit> enemyList)
        {
            return enemyList.HasData() && unit.GetAvailablieSkills().HasData();
        }

        public override AICheckInfo Evaluate(List<WuxiaCell> moveRange)
        {
            WuxiaBattleManager manager = fsm.BattleManager;
            var stands = new List<WuxiaCell> { current.Cell };
            stands.AddRange(moveRange);
            SkillTargetData best = null;
            foreach (SkillData skill in GetAvailablieSkills())
            {
                bool heal = skill.Item.DamageType == DamageType.Heal;
                List<WuxiaUnit> targets = heal
                    ? GetTeammateList().FindAll(unit => unit.HP < unit[BattleProperty.Max_HP])
                    : GetEnemyList();
                foreach (WuxiaCell stand in stands)
                {
                    foreach (WuxiaCell aim in manager.GetSkillRange(stand, skill))
                    {
                        WuxiaUnit target = aim.Unit;
                        if (target == null || !targets.Contains(target) || !manager.CheckSkillUnit(aim, skill, current))
                            continue;
                        float score = heal
                            ? target[BattleProperty.Max_HP] - target.HP
                            : 10 * GetRangeAttackTotalCount(skill, stand, aim) + 1 - GetAttackAngle(stand, target) / 180f;
                        if (best == null || score > best.score)
                            best = new SkillTargetData { skill = skill, moveCell = stand, attackCell = aim, score = score };
                    }
                }
            }

            if (best != null)
            {
                return new AICheckInfo
                {
                    skill = best.skill,
                    attackCell = best.attackCell,
                    moveEnd = best.moveCell,
                    path = manager.GetWalkPath(current.Cell, best.moveCell, moveRange, current.faction),
                };
            }
            return WalkToward(manager, current, moveRange, GetEnemyList().ConvertAll(enemy => enemy.Cell));
        }

        /// <summary>
        /// The unit's walk to the cell of its range nearest one of the goals (the first such cell
        /// on ties); null when it cannot move or there is no goal.
        /// </summary>
        internal static AICheckInfo WalkToward(WuxiaBattleManager manager, WuxiaUnit unit, List<WuxiaCell> moveRange, IEnumerable<WuxiaCell> goals)
        {
            WuxiaCell target = null;
            int nearest = int.MaxValue;
            foreach (WuxiaCell goal in goals)
            {
                foreach (WuxiaCell cell in moveRange)
                {
                    int distance = HexCoord.Distance(cell.Coord, goal.Coord);
                    if (distance < nearest)
                    {
                        target = cell;
                        nearest = distance;
                    }
                }
            }
            if (target == null)
                return null;
            return new AICheckInfo
            {
                moveEnd = target,
                path = manager.GetWalkPath(unit.Cell, target, moveRange, unit.faction),
            };
        }
    }
}
