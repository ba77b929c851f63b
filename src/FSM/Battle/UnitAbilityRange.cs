/*
 * Input state that shows where the selected unit's skill can reach and which cells it would hit,
 * then turns a confirmed click into a PLAYABILITY event. On entry it reads the unit and skill from
 * fsm.eventArgs and marks the reach as attackInRange. Hovering a cell inside that reach recomputes
 * targetInRange from the skill's TargetArea, marks it, and opens a damage or heal preview built by
 * prediction_damage. Leaving a cell restores the range marks, and disabling the state unmarks both
 * lists. A click inside targetInRange filters units by TargetType, drops duplicates and sends the
 * result; element-changing skills use an attribute list instead of the grid.
 */
using System.Collections.Generic;
using Fenratro.Battle;
using Fenratro.Controller;
using Fenratro.Data;
using Fenratro.Hexagon;
using Fenratro.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Payload for PLAYABILITY: Point is the clicked cell and Defender holds the distinct units
    /// picked from the target area.
    /// </summary>
    internal class UnitPlayAbilityEventArgs : System.EventArgs
    {
        public WuxiaUnit Attacker;
        public WuxiaCell Point;
        public SkillData UseSkill;
        public List<WuxiaUnit> Defender;
    }

    public class UnitAbilityRange : InputState
    {
        private WuxiaUnit selectedUnit;
        private SkillData skill;
        /// <summary>
        /// Cells the skill can be aimed at from the unit's cell, marked as AbilityRange.
        /// </summary>
        private List<WuxiaCell> attackInRange;
        /// <summary>
        /// Cells the skill would affect for the cell currently aimed at, marked as AbilityTarget
        /// and recomputed on each selection.
        /// </summary>
        private List<WuxiaCell> targetInRange;

        /// <summary>
        /// Expects fsm.eventArgs to be UnitAbilityRangeEventArgs; any other type makes args null and
        /// this throws.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            UnitAbilityRangeEventArgs args = fsm.eventArgs as UnitAbilityRangeEventArgs;
            selectedUnit = args.selectedUnit;
            skill = args.skill;
            // The walk-path marks from the previous state are removed so that only ability marks
            // show.
            if (SelectedUnitWalkPath != null)
            {
                foreach (WuxiaCell item in SelectedUnitWalkPath)
                {
                    item.UnMark();
                }
            }

            selectedUnit.Actor.Move = false;
            Fenratro.Logger.Log(" 攻擊距離 " + skill.Item.MinRange + " max " + skill.Item.MaxRange);
            ShowAttackRange();
            // If the cursor already rests on a reachable cell, the target area is shown at once
            // without waiting for a new hover. Otherwise targets left over from an earlier use are
            // cleared.
            if (attackInRange != null && attackInRange.Contains(SelectedCell))
            {
                CalculateTargetRange(SelectedCell);
                if (targetInRange != null && targetInRange.Count > 0)
                {
                    foreach (WuxiaCell item in targetInRange)
                    {
                        item.Mark(CellMarkType.AbilityTarget);
                    }
                }
            }
            else
            {
                targetInRange?.Clear();
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            fsm.UI.CloseAttackInfo();
            fsm.UI.CloseHealInfo();
            if (attackInRange != null)
            {
                foreach (WuxiaCell item in attackInRange)
                {
                    item.UnMark();
                }
            }

            if (targetInRange == null)
                return;
            foreach (WuxiaCell item in targetInRange)
            {
                item.UnMark();
            }
        }

        private void OnCancel()
        {
            SendEvent("FINISHED");
        }

        public override void OnKeyDown(Key key)
        {
            base.OnKeyDown(key);
            // Cancel leaves unless fsm.UI.CheckUnitMenu() returns true; Submit acts as a left
            // click (button 0) on the current cell.
            switch (key)
            {
                case Key.Cancel:
                    if(!fsm.UI.CheckUnitMenu())
                        SendEvent("FINISHED");
                    break;
                case Key.Submit:
                    OnCellClicked(SelectedCell, 0);
                    break;
            }
        }

        private void ShowAttackRange()
        {
            // Element-changing skills mark no cells. Music volume drops to half while the
            // attribute list is open and goes back to 1 on cancel, which sends FINISHED, or on
            // selection, through OnElementSelect.
            if (skill.Item.DamageType == DamageType.ChangeElement)
            {
                Game.MusicPlayer.Current_Volume = 0.5f;
                fsm.UI.OpenAttributeList(
                    SelectedUnit.Element,
                    OnElementSelect,
                    () =>
                    {
                        Game.MusicPlayer.Current_Volume = 1;
                        SendEvent("FINISHED");
                    });
            }
            else
            {
                switch (skill.Item.TargetArea)
                {
                    // Line and LineGroup reach stops at obstructions, while LineCharge passes
                    // them. All three use every hex direction between MinRange and MaxRange.
                    case TargetArea.Line:
                        attackInRange = fsm.BattleManager.GridGenerator.GetLineRange(selectedUnit.Cell,
                            skill.Item.MinRange, skill.Item.MaxRange, canObstruction: true, HexDirtion.all);
                        break;

                    case TargetArea.LineGroup:
                        attackInRange = fsm.BattleManager.GridGenerator.GetLineRange(selectedUnit.Cell,
                            skill.Item.MinRange, skill.Item.MaxRange, canObstruction: true, HexDirtion.all);
                        break;

                    case TargetArea.LineCharge:
                        attackInRange = fsm.BattleManager.GridGenerator.GetLineRange(selectedUnit.Cell,
                            skill.Item.MinRange, skill.Item.MaxRange, canObstruction: false, HexDirtion.all);
                        break;

                    // Fan reach starts at distance 1 and ignores MinRange.
                    case TargetArea.Fan:
                        attackInRange =
                            fsm.BattleManager.GridGenerator.GetRingRange(selectedUnit.Cell, 1, skill.Item.MaxRange);
                        break;

                    case TargetArea.Ring:
                    case TargetArea.RingGroup:
                        attackInRange = fsm.BattleManager.GridGenerator.GetRingRange(selectedUnit.Cell,
                            skill.Item.MinRange, skill.Item.MaxRange);
                        break;
                }

                foreach (WuxiaCell item in attackInRange)
                {
                    item.Mark(CellMarkType.AbilityRange);
                }
            }
        }

        public override void OnCellDeselected(WuxiaCell cell)
        {
            base.OnCellDeselected(cell);
            fsm.UI.CloseAttackInfo();
            fsm.UI.CloseHealInfo();
            // Target marks are cleared first and then the range marks are reapplied, so cells that
            // were targets return to the range mark.
            if (targetInRange == null)
                return;
            foreach (WuxiaCell item in targetInRange)
            {
                item.UnMark();
            }

            if (attackInRange == null)
                return;
            foreach (WuxiaCell item in attackInRange)
            {
                item.Mark(CellMarkType.AbilityRange);
            }
        }

        public override void OnCellSelected(WuxiaCell cell)
        {
            base.OnCellSelected(cell);
            // Only the list is cleared here; unmarking happens in OnCellDeselected and OnDisable.
            targetInRange?.Clear();
            if (attackInRange == null)
                return;
            if (attackInRange.Contains(cell))
            {
                // No preview is shown for empty cells or the caster. The heal preview appears only
                // for a non-enemy when the predicted result is a heal, and the attack preview only
                // for enemies. The passed bool is true when the element coefficient exceeds 1.
                if (cell.Unit != null && cell.Unit != selectedUnit)
                {
                    bool isEnemy = selectedUnit.IsEnemy(cell.Unit.faction);
                    Damage damage = prediction_damage(selectedUnit, cell.Unit);
                    if (damage.IsHeal && !isEnemy)
                    {
                        fsm.UI.OpenHealInfo((int)damage.Hit_Rate, (int)damage.Critical_Rate, damage.final_damage,
                            damage.element_coefficient > 1f, cell.Unit);
                    }
                    else if (isEnemy)
                    {
                        fsm.UI.OpenAttackInfo((int)damage.Hit_Rate, (int)damage.Critical_Rate, damage.final_damage,
                            damage.direction, damage.element_coefficient > 1f, cell.Unit);
                    }
                }

                CalculateTargetRange(cell);
                if (targetInRange != null)
                {
                    // The aimed cell is always marked as a target, even if the shape's list lacks
                    // it.
                    if (!targetInRange.Contains(cell))
                        targetInRange.Add(cell);
                    foreach (WuxiaCell item in targetInRange)
                    {
                        item.Mark(CellMarkType.AbilityTarget);
                    }
                }
            }
        }


        private void CalculateTargetRange(WuxiaCell cell)
        {
            switch (skill.Item.TargetArea)
            {
                case TargetArea.Line:
                    // Line: a ring from radius 0 to AOE around the aimed cell.
                    targetInRange = fsm.BattleManager.GridGenerator.GetRingRange(cell, 0, skill.Item.AOE);
                    break;

                case TargetArea.LineGroup:
                    // LineGroup: the whole line from the caster toward the aimed cell, MinRange to
                    // MaxRange, stopping at obstructions. LineCharge below uses the same line
                    // without stopping.
                    HexDirtion hexDirtion = selectedUnit.Cell.Coord.Direction(cell.Coord);
                    targetInRange = fsm.BattleManager.GridGenerator.GetLineRange(selectedUnit.Cell, skill.Item.MinRange,
                        skill.Item.MaxRange, true, hexDirtion);
                    break;

                case TargetArea.LineCharge:
                    HexDirtion chargeDirection = selectedUnit.Cell.Coord.Direction(cell.Coord);
                    targetInRange = fsm.BattleManager.GridGenerator.GetLineRange(selectedUnit.Cell, skill.Item.MinRange,
                        skill.Item.MaxRange, false, chargeDirection);
                    break;

                case TargetArea.Fan:
                    // Fan: a 60-degree cone from the caster toward the aimed cell, out to
                    // MaxRange.
                    targetInRange = fsm.BattleManager.GridGenerator.GetCone60Range(selectedUnit.Cell, cell,
                        skill.Item.MaxRange);
                    break;

                case TargetArea.Ring:
                    targetInRange = fsm.BattleManager.GridGenerator.GetRingRange(cell, 0, skill.Item.AOE);
                    break;

                case TargetArea.RingGroup:
                    // RingGroup: every reachable cell is a target wherever the cursor sits. The
                    // cells are copied into a new list so that clearing targetInRange in
                    // OnCellSelected does not empty attackInRange.
                    targetInRange = new List<WuxiaCell>();
                    targetInRange.AddRange(attackInRange.ToArray());
                    break;
            }
        }

        public override void OnCellClicked(WuxiaCell cell, PointerEventData.InputButton btn)
        {
            // A right click cancels, like the Cancel key, and is not passed to the base handler.
            if (btn == PointerEventData.InputButton.Right)
            {
                if(!fsm.UI.CheckUnitMenu())
                    SendEvent("FINISHED");
                return;
            }

            base.OnCellClicked(cell, btn);
            if (targetInRange == null)
                return;

            // Clicks outside the current target area are ignored.
            if (!targetInRange.Contains(cell))
                return;

            cell.Mark(CellMarkType.AbilityTarget);
            List<WuxiaCell> targetCells = new List<WuxiaCell>();
            switch (skill.Item.TargetType)
            {
                case TargetType.Friendly:
                    targetCells = targetInRange.FindAll((WuxiaCell c) =>
                        c.Unit && !c.Unit.IsEnemy(selectedUnit.faction));
                    break;

                case TargetType.Hostile:
                    targetCells = targetInRange.FindAll((WuxiaCell c) =>
                        c.Unit && c.Unit.IsEnemy(selectedUnit.faction));
                    break;

                case TargetType.AllUnits:
                    targetCells = targetInRange.FindAll((WuxiaCell c) => c.Unit);
                    break;

                // Tile skills need an empty clicked cell. targetCells stays empty, which is
                // allowed below because Tile skips the no-target check.
                case TargetType.Tile:
                    if (cell.Unit)
                    {
                        // The string table entry supplies the message; the literal is the fallback
                        // when the entry is missing.
                        StringTable stringTable = Game.Data.Get<StringTable>("SecondaryInterface1221");
                        if (stringTable == null)
                            Game.UI.AddMessage("不可指定該處");
                        else
                            Game.UI.AddMessage(stringTable.Text);
                        return;
                    }
                    break;
            }

            List<WuxiaUnit> defenders = new List<WuxiaUnit>();
            // Each unit is added once, in the order its first cell appears.
            foreach (WuxiaCell item in targetCells)
            {
                if (defenders.Contains(item.Unit))
                {
                    continue;
                }

                defenders.Add(item.Unit);
            }

            // A non-Tile skill with no matching unit, including TargetType values not listed
            // above, shows a message and stays in this state.
            if (defenders.Count == 0 && skill.Item.TargetType != TargetType.Tile)
            {
                StringTable stringTable = Game.Data.Get<StringTable>("SecondaryInterface1220");
                if (stringTable == null)
                    Game.UI.AddMessage("範圍內無可選目標");
                else
                    Game.UI.AddMessage(stringTable.Text);
                return;
            }

            UnitPlayAbilityEventArgs unitPlayAbilityEventArgs = new UnitPlayAbilityEventArgs();
            unitPlayAbilityEventArgs.Attacker = selectedUnit;
            unitPlayAbilityEventArgs.Point = cell;
            unitPlayAbilityEventArgs.Defender = defenders;
            unitPlayAbilityEventArgs.UseSkill = skill;
            SendEvent("PLAYABILITY", unitPlayAbilityEventArgs);
        }

        private bool CheckSkillUnit(WuxiaCell cell, SkillData skill, WuxiaUnit attacker)
        {
            return fsm.BattleManager.CheckSkillUnit(cell, skill, attacker);
        }


        public void OnElementSelect(int _element)
        {
            Game.MusicPlayer.Current_Volume = 1;
            if (attackInRange != null)
            {
                foreach (WuxiaCell item in attackInRange)
                {
                    item.UnMark();
                }
            }

            if (attackInRange != null)
                attackInRange.Clear();

            // BattleManager builds the element-change event; Perform awaits BattleManager.Process
            // and only then sends FINISHED.
            fsm.BattleManager.CreateChangeElementEvent(SelectedUnit, _element, skill);
            Perform();
        }

        private async void Perform()
        {
            await fsm.BattleManager.Process();
            SendEvent("FINISHED");
        }

        private Damage prediction_damage(WuxiaUnit _attacker, WuxiaUnit _defender)
        {
            Damage damage = new Damage(_attacker, _defender);
            // BattleComputer is a shared singleton: Initialize is called and this attacker and
            // defender pair attached before any Calculate call, so this order must hold.
            BattleComputer.Instance.Initialize();
            BattleComputer.Instance.AttachBattleComputerProperty(_attacker, _defender);
            if (skill.Item.DamageType == DamageType.Heal)
            {
                damage.skill_coefficient = BattleComputer.Instance.Calculate_Skill_Coefficient(skill);
                BattleComputer.Instance.Calculate_Heal_Point(damage, skill);
            }
            else
            {
                // The normalized vector from the attacker's cell to the defender's cell is
                // compared with the defender's facing to pick the hit direction.
                Vector3 normalized = (_defender.Cell.transform.position - _attacker.Cell.transform.position).normalized;
                damage.direction = BattleComputer.Instance.ProcessTargetOrientation(damage, normalized,
                    _defender.transform.forward);
                // Throwing skills use the dart formula and all others use the basic formula.
                damage.basic_damage =
                    skill.Item.DamageType == DamageType.Throwing
                        ? BattleComputer.Instance.Calculate_Basic_Dart_Damage(false)
                        : BattleComputer.Instance.Calculate_Basic_Damage(false);
                damage.Hit_Rate = BattleComputer.Instance.Calculate_Hit_Rate(damage);
                damage.Critical_Rate = BattleComputer.Instance.Calculate_Critical_Rate();
                damage.element_coefficient =
                    BattleComputer.Instance.ProcessElementTable(fsm.BattleManager.ElementTable);
                damage.skill_coefficient = BattleComputer.Instance.Calculate_Skill_Coefficient(skill);
                BattleComputer.Instance.Calculate_Final_Damage(damage, skill);
                // With One_Shot at 1 or more, the preview shows the defender's current HP as the
                // damage.
                if (_attacker[BattleLiberatedState.One_Shot] >= 1)
                {
                    damage.final_damage = damage.Defender.HP;
                }
            }

            return damage;
        }
    }
}
