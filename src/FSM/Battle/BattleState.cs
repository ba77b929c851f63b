using System;
using System.Collections.Generic;
using Fenratro.Battle;
using Fenratro.Components;
using Fenratro.Controller;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// A state of the battle machine, with what the states share: the battle, the selected unit
    /// and cell, and the input handlers, which by default ignore the input.
    /// </summary>
    public class BattleState : GameState<BattleStateMachine>
    {
        protected WuxiaBattleManager Manager => fsm.BattleManager;
        protected GameCamera BattleCamera => Game.MainCamera;
        protected WuxiaCell SelectedCell => fsm.SelectedCell;

        protected WuxiaUnit SelectedUnit
        {
            get => fsm.NowSelectedUnit;
            set => fsm.NowSelectedUnit = value;
        }

        protected List<WuxiaCell> SelectedUnitWalkPath => fsm.SelectedUnitWalkPath;

        /// <summary>
        /// The next unit of the current faction, after the selected one in the battle's order
        /// (before it when reverse), that has not ended; null when none has.
        /// </summary>
        protected WuxiaUnit FindNext(bool reverse)
        {
            List<WuxiaUnit> units = fsm[fsm.CurrentFaction];
            int start = units.IndexOf(SelectedUnit);
            for (int i = 1; i <= units.Count; i++)
            {
                int index = ((reverse ? start - i : start + i) % units.Count + units.Count) % units.Count;
                if (!units[index].IsEndUnit)
                    return units[index];
            }
            return null;
        }

        /// <summary>
        /// Selects the current faction's first unit that has not ended.
        /// </summary>
        protected void FirstUnitSelect()
        {
            SelectedUnit = fsm[fsm.CurrentFaction].Find(unit => !unit.IsEndUnit);
        }

        /// <summary>
        /// Marks the cells, only those passing the filter when one is given.
        /// </summary>
        protected void MarkCells(List<WuxiaCell> cells, CellMarkType type, Func<WuxiaCell, bool> filter)
        {
            foreach (WuxiaCell cell in cells)
            {
                if (filter == null || filter(cell))
                    cell.Mark(type);
            }
        }

        public virtual void OnCellSelected(WuxiaCell cell)
        {
        }

        public virtual void OnCellDeselected(WuxiaCell cell)
        {
        }

        public virtual void OnCellClicked(WuxiaCell cell, PointerEventData.InputButton btn)
        {
        }

        public virtual void OnKeyUp(Key key)
        {
        }

        public virtual void OnKeyDown(Key key)
        {
        }

        public virtual void OnKeyHeld(Key key)
        {
        }

        public virtual void OnRightAxisMove(Vector2 axis)
        {
        }

        public virtual void OnLeftAxisMove(Vector2 axis)
        {
        }

        public virtual void OnDPadAxisMove(Vector2 axis)
        {
        }

        public virtual void OnThirdAxisMove(float axis)
        {
        }
    }
}
