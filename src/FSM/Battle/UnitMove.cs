/*
 * Battle state that walks the selected unit along its chosen path. Entering marks the path,
 * subscribes to the unit's move-end event and starts the move with the camera following the unit.
 * When the move ends, the state unsubscribes, broadcasts EndMove, then sends FINISHED, or
 * ENDBATTLE if the result is no longer None.
 */
using Fenratro.Battle;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.FSM.Battle
{
    public class UnitMove : BattleState
    {
        /// <summary>
        /// Cells on the walk path keep their path mark; hover marks on other cells are removed.
        /// </summary>
        public override void OnCellDeselected(WuxiaCell cell)
        {
            if (SelectedUnitWalkPath.Contains(cell))
                return;
            else
            {
                cell.UnMark();
            }
        }

        public override void OnCellSelected(WuxiaCell cell)
        {
            if (SelectedUnitWalkPath.Contains(cell))
                return;
            else
            {
                cell.Mark(CellMarkType.Highlighted);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            MarkCells(SelectedUnitWalkPath, CellMarkType.WalkPath, null);

            SelectedUnit.OnMoveEnd += OnUnitMoveEnd;

            var cell = SelectedUnitWalkPath[0];

            BattleCamera.Target = SelectedUnit.transform;

            SelectedUnit.Move(cell, SelectedUnitWalkPath);
        }

        private void OnUnitMoveEnd()
        {
            SelectedUnit.OnMoveEnd -= OnUnitMoveEnd;

            fsm.OnBattleEvent(BattleEventToggleTime.EndMove);

            if (fsm.WinLose.Type == WinLoseType.None)
            {
                SendEvent("FINISHED");    
            }
            else
            {
                SendEvent("ENDBATTLE");
            }
        }
    }
}
