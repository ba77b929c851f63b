/*
 * Keeps the list of units that UIBattle.HideLoading prints, and logs each message over a unit.
 */
using System.Collections.Generic;
using Fenratro.Battle;
using UnityEngine;

namespace Fenratro.UI
{
    /// <summary>
    /// The bars over the battle's units and the messages that pop up over them.
    /// </summary>
    public class UIBillboard
    {
        public List<WuxiaUnit> Units { get; } = new List<WuxiaUnit>();

        public void AddUnit(WuxiaUnit unit)
        {
            Units.Add(unit);
        }

        public void RemoveUnit(WuxiaUnit unit)
        {
            Units.Remove(unit);
        }

        public void UpdateUnit(WuxiaUnit unit)
        {
            // Unlike AddUnit, this adds a unit only if it is not yet listed.
            if (!Units.Contains(unit))
                Units.Add(unit);
        }

        public void Show(BillborardArg arg)
        {
            // Text wins when set. Otherwise Value 12 gives "+12 (Type)", -5 gives "-5 (Type)", and
            // 0 gets no sign.
            string text = arg.Text ?? $"{(arg.Value > 0 ? "+" : "")}{arg.Value} ({arg.Type})";
            Debug.Log($"[UI] UIBattle {arg.Unit?.name} {text}");
        }
    }
}
