/*
 * Supplies the shared base for battle AI. The base Evaluate returns null and GetUseCondition
 * returns false, so subclasses override them. The helpers work relative to the unit in Current:
 * they pick enemies or teammates from the state machine's units by faction, find the nearest exit
 * cell from the battle's lose conditions, measure the angle of an approach, and count the enemies
 * an area skill would hit. Set Current before calling any helper, because each one reads it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Fenratro.Data;
using Fenratro.Utility;
using Fenratro.Hexagon;
using Fenratro.FSM.Battle;

namespace Fenratro.Battle
{
    /// <summary>
    /// Holds a candidate skill, its target unit and a score, with a list of cells that starts empty
    /// rather than null.
    /// </summary>
    public class StrategyInfo
    {
        public SkillData Skill { get; set; }
        public WuxiaUnit Target { get; set; }
        public float Score { get; set; }
        public List<WuxiaCell> CellList { get; set; } = new List<WuxiaCell>();
    }

    public class BattleAI : IBattleAI
    {
        protected BattleStateMachine fsm;
        protected WuxiaUnit current;

        public BattleAI(BattleStateMachine fsm)
        {
            this.fsm = fsm;
        }

        public WuxiaUnit Current
        {
            get => current;
            set => current = value;
        }

        /// <summary>
        /// The base version proposes no action and returns null. MoveAI overrides it to pick a move
        /// from the given range.
        /// </summary>
        public virtual AICheckInfo Evaluate(List<WuxiaCell> moveRange)
        {
            return null;
        }

        public virtual bool GetUseCondition(WuxiaUnit unit, List<WuxiaUnit> enemyList)
        {
            return false;
        }

        protected virtual List<WuxiaUnit> GetEnemyList()
        {
            return fsm.WuxiaUnits.FindAll(unit => current.IsEnemy(unit.faction));
        }

        protected virtual List<WuxiaUnit> GetTeammateList()
        {
            // Matching by equal faction also includes the current unit itself whenever it is in
            // fsm.WuxiaUnits.
            return fsm.WuxiaUnits.FindAll(unit => current.faction == unit.faction);
        }

        protected virtual WuxiaCell GetNearestExit()
        {
            // Exits are the lose conditions of type CharacterExit or FactionExit. Each one's ID is
            // then used as a key into fsm.WuxiaCells.
            List<WinLoseData> exits = fsm.BattleManager.BattleWinLose.Lose.FindAll(
                node => node.Type == WinLoseOption.CharacterExit || node.Type == WinLoseOption.FactionExit);

            if (!exits.HasData())
            {
                Logger.Log("戰鬥AI有問題：沒有設定逃脫點，無法取得最近的逃脫點");
                return null;
            }

            WuxiaCell nearest = null;
            // The starting value of 100 is not a limit. Because of the nearest == null test, the
            // first valid exit is taken whatever its distance.
            int nearestDistance = 100;
            foreach (WinLoseData exit in exits)
            {
                // Exit IDs with no matching cell are skipped. If none match, the method returns
                // null without logging.
                if (!fsm.WuxiaCells.ContainsKey(exit.ID))
                    continue;

                WuxiaCell cell = fsm.WuxiaCells[exit.ID];
                int distance = HexCoord.Distance(current.Cell.Coord, cell.Coord);
                if (nearest == null || distance < nearestDistance)
                {
                    nearest = cell;
                    nearestDistance = distance;
                }
            }

            return nearest;
        }

        protected List<SkillData> GetAvailableSkills()
        {
            return current.GetAvailableSkills();
        }

        protected float GetAttackAngle(WuxiaCell moveCell, WuxiaUnit unit)
        {
            // The vector runs from the move cell to the target's cell. An angle of 0 means the
            // target faces the same way, with its back to the attacker; 180 means the two face
            // each other.
            Vector3 direction = unit.Cell.transform.position - moveCell.transform.position;
            Vector3 forward = unit.transform.forward;
            return Vector3.Angle(direction, forward);
        }

        protected int GetRangeAttackTotalCount(SkillData skill, WuxiaCell attackerCell, WuxiaCell defenderCell)
        {
            List<WuxiaCell> cells = new List<WuxiaCell>();
            // Line and Ring count only the defender's cell. LineGroup takes the line from the
            // attacker toward the defender between MinRange and MaxRange. Fan takes a 60-degree
            // cone, and RingGroup takes every ring from 0 to MaxRange around the attacker. Any
            // other area leaves the list empty, so the result is 0.
            switch (skill.Item.TargetArea)
            {
                case TargetArea.Line:
                    cells = new List<WuxiaCell>() { defenderCell };
                    break;
                case TargetArea.LineGroup:
                    HexDirtion direction = attackerCell.Coord.Direction(defenderCell.Coord);
                    cells = fsm.BattleManager.GridGenerator.GetLineRange(attackerCell, skill.Item.MinRange, skill.Item.MaxRange, true, direction);
                    break;
                case TargetArea.Fan:
                    cells = fsm.BattleManager.GridGenerator.GetCone60Range(attackerCell, defenderCell, skill.Item.MaxRange);
                    break;
                case TargetArea.Ring:
                    cells = new List<WuxiaCell>() { defenderCell };
                    break;
                case TargetArea.RingGroup:
                    cells = fsm.BattleManager.GridGenerator.GetRingRange(attackerCell, 0, skill.Item.MaxRange);
                    break;
            }

            // The defender is added only when the shape produced cells, so it is counted even if
            // the shape missed its cell.
            if (cells.HasData() && !cells.Contains(defenderCell))
            {
                cells.Add(defenderCell);
            }

            List<WuxiaUnit> targets = new List<WuxiaUnit>();
            for (int i = 0; i < cells.Count; i++)
            {
                WuxiaUnit unit = cells[i].Unit;
                // Each enemy unit is counted once. For example, a ring covering two enemies and
                // one ally gives 2.
                if (unit != null && unit.IsEnemy(current.faction) && !targets.Contains(unit))
                {
                    targets.Add(unit);
                }
            }

            return targets.Count;
        }
    }
}
