using System;
using System.Collections.Generic;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.FSM.Battle;
using UnityEngine.EventSystems;

namespace Fenratro.UI
{
    /// <summary>
    /// The battle screen: loading cover, turn counter, unit bars, the acting unit's menu and the
    /// result. Its menu's callbacks and ClickCell (a click on a cell of the grid) are what
    /// a click calls.
    /// </summary>
    public partial class UIBattle : UIWindow
    {
        /// <summary>
        /// Seconds the result is shown before the battle goes on.
        /// </summary>
        private const float ResultTime = 2f;

        public UIBattleRound battle_round;
        public UIBillboard billborard;
        private BattleStateMachine fsm;

        public bool IsLoading { get; private set; }

        /// <summary>
        /// The unit whose menu is open; null when it is closed.
        /// </summary>
        public WuxiaUnit MenuUnit { get; private set; }

        public WinLoseType Result { get; private set; }

        private void OnEnable()
        {
            Log("UIBattle shows the battle");
        }

        public void Initialize(BattleStateMachine fsm)
        {
            this.fsm = fsm;
            fsm.UnitChange += unit =>
            {
                if (unit != null)
                    Log($"UIBattle {unit.name} acts at {unit.Cell.Key}" + (unit.faction == Faction.Player ? ": ClickCell x,y,z walks, on the unit opens its menu" : ""));
            };
            battle_round = new UIBattleRound();
            billborard = new UIBillboard();
            MenuUnit = null;
            Result = WinLoseType.None;
        }

        public void ShowLoading()
        {
            IsLoading = true;
            Log("UIBattle loading the battle");
        }

        public void HideLoading()
        {
            IsLoading = false;
            Log("UIBattle battle begins: " + string.Join(", ", billborard.Units.ConvertAll(u => $"{u.name} ({u.faction}) at {u.Cell.Key} HP {u.HP}")));
        }

        public void SendBillborard(BillborardArg arg)
        {
            billborard.Show(arg);
        }

        /// <summary>
        /// Shows the result with the drops, then calls onFinish.
        /// </summary>
        public async void SetWinLose(WinLoseType type, Action onFinish, List<string> dropProps = null)
        {
            Result = type;
            Log($"UIBattle result: {type} {string.Join(", ", dropProps ?? new List<string>())}");
            await ResultTime;
            onFinish?.Invoke();
        }

        public void OpenUnitMenu(WuxiaUnit unit)
        {
            MenuUnit = unit;
            Log($"UIBattle menu of {unit.name}: OnRest, OnSkill {string.Join(" ", unit.GetAvailableSkills().ConvertAll(s => s.Id))}");
        }

        public void CloseMenu()
        {
            MenuUnit = null;
        }

        /// <summary>
        /// Nothing to close: the screen keeps no unit info.
        /// </summary>
        public void CloseUnitInfo()
        {
        }

        /// <summary>
        /// Closes the unit menu if it is open; true when it was.
        /// </summary>
        public bool CheckUnitMenu()
        {
            if (MenuUnit == null)
                return false;
            CloseMenu();
            return true;
        }

        /// <summary>
        /// A click on the grid's cell of that key ("x,y,z").
        /// </summary>
        public void ClickCell(string key)
        {
            if (!fsm.WuxiaCells.TryGetValue(key, out WuxiaCell cell))
                return;
            fsm.OnCursorSelected(cell);
            fsm.CurrentState?.OnCellClicked(cell, PointerEventData.InputButton.Left);
        }

        /// <summary>
        /// The menu's rest: the unit ends its action.
        /// </summary>
        public void OnRest()
        {
            if (MenuUnit == null)
                return;
            CloseMenu();
            fsm.SendEvent(BattleStateMachine.ENDUNIT);
        }
    }
}
