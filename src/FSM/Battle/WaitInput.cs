/*
 * Holds the player's unit between orders, using one moveRange list for the whole stay. OnEnable
 * clears any earlier walk path, marks the range and puts the cursor on the unit. The cell handlers
 * then swap range and highlight marks within that list. A left click or Submit on a reachable cell
 * asks Manager.GetWalkPath for a path, stores it on fsm and sends MOVE. OnDisable unmarks the same
 * list, so moveRange must stay the list that was marked.
 */
using System.Collections.Generic;
using Fenratro.Battle;
using Fenratro.Controller;
using UnityEngine.EventSystems;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// The player's unit waits for orders: its move range is shown, a click (or Submit on the
    /// cursor's cell) in the range walks there, a click on the unit opens its menu. After it has
    /// moved, the menu opens at once.
    /// </summary>
    public class WaitInput : InputState
    {
        private List<WuxiaCell> moveRange = new List<WuxiaCell>();

        protected override void OnEnable()
        {
            base.OnEnable();
            // A path stored by an earlier click stays on fsm with its cells marked, so those marks
            // are removed and the path is dropped before the new range is marked.
            if (SelectedUnitWalkPath != null)
            {
                foreach (WuxiaCell cell in SelectedUnitWalkPath)
                    cell.UnMark();
                fsm.SelectedUnitWalkPath = null;
            }
            // A unit that has moved gets an empty range, so only a click on the unit itself, or a
            // right click, does anything.
            moveRange = SelectedUnit.IsMoved ? new List<WuxiaCell>() : Manager.GetMoveRange(SelectedUnit);
            MarkCells(moveRange, CellMarkType.MoveRange, null);
            fsm.OnCursorSelected(SelectedUnit.Cell);
            if (SelectedUnit.IsMoved)
                fsm.UI.OpenUnitMenu(SelectedUnit);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            foreach (WuxiaCell cell in moveRange)
                cell.UnMark();
            fsm.UI.CloseMenu();
        }

        public override void OnCellSelected(WuxiaCell cell)
        {
            // Only cells in range swap marks, so leaving a highlighted cell restores its MoveRange
            // mark and other cells keep theirs.
            if (moveRange.Contains(cell))
                cell.Mark(CellMarkType.Highlighted);
        }

        public override void OnCellDeselected(WuxiaCell cell)
        {
            if (moveRange.Contains(cell))
                cell.Mark(CellMarkType.MoveRange);
        }

        public override void OnCellClicked(WuxiaCell cell, PointerEventData.InputButton btn)
        {
            // A right click goes to the menu check whatever cell was clicked.
            if (btn == PointerEventData.InputButton.Right)
            {
                fsm.UI.CheckUnitMenu();
                return;
            }
            if (cell == SelectedUnit.Cell)
            {
                fsm.UI.OpenUnitMenu(SelectedUnit);
                return;
            }
            if (!moveRange.Contains(cell))
                return;
            // The path is stored even when it is empty; then no MOVE is sent, the unit keeps
            // waiting, and the next OnEnable clears it.
            fsm.SelectedUnitWalkPath = Manager.GetWalkPath(SelectedUnit.Cell, cell, moveRange, SelectedUnit.faction);
            if (SelectedUnitWalkPath.Count > 0)
                SendEvent(BattleStateMachine.MOVE);
        }

        public override void OnKeyDown(Key key)
        {
            switch (key)
            {
                case Key.Submit:
                    // Submit acts as a left click on the cursor's cell and does nothing while no
                    // cell is selected.
                    if (SelectedCell != null)
                        OnCellClicked(SelectedCell, PointerEventData.InputButton.Left);
                    break;
                case Key.Cancel:
                    fsm.UI.CheckUnitMenu();
                    break;
            }
        }
    }
}
