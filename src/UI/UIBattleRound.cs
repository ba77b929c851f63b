/*
 * Holds the battle's turn number; only a positive turn is logged, while zero or negative is stored
 * silently.
 */
using UnityEngine;

namespace Fenratro.UI
{
    /// <summary>
    /// The battle screen's turn counter.
    /// </summary>
    public class UIBattleRound
    {
        public int Round { get; private set; }

        public void UpdateRound(int round)
        {
            Round = round;
            if (round > 0)
                Debug.Log($"[UI] UIBattle turn {round}");
        }
    }
}
