using System.Collections.Generic;
using System.Linq;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.FSM.Battle;
using Fenratro.FSM.Main;
using Fenratro.Hexagon;
using Fenratro.UI;
using UnityEngine;

namespace Fenratro.Tests
{
    /// <summary>
    /// Boots the game and starts a battle's machine as the main machine's InBattle does, then
    /// runs its opening to the first unit's turn; and the clicks of the battle screen.
    /// </summary>
    internal static class BattleSkillHost
    {
        public static BattleStateMachine Fsm => Game.BattleStateMachine;
        public static string State => Fsm.enabledState?.stateName;
        public static UIBattle Screen => Fsm.UI;
        public static WuxiaUnit Player => Fsm[Faction.Player][0];

        /// <summary>
        /// A new game in play on S0605 enters the battle through the main machine's BATTLE event
        /// and runs it to the first unit's turn.
        /// </summary>
        public static BattleStateMachine Start(string battleId)
        {
            WorldTestHelper.NewGameInPlay();
            Game.FSM.SendEvent("BATTLE", new BattleEventArgs { BattleId = battleId });
            for (float t = 0; t < 10 && Fsm?.enabledState?.stateName != "WaitInput"; t += GameHost.Frame)
                HostLoop.Step(GameHost.Frame);
            return Fsm;
        }

        public static WuxiaCell Cell(int q, int r) => Fsm.BattleManager.GridGenerator[new HexCoord(q, r)];

        public static void Click(int q, int r) => Screen.ClickCell(Cell(q, r).Key);

        /// <summary>
        /// The cells that show the mark.
        /// </summary>
        public static List<(int, int)> Marked(CellMarkType type) =>
            Fsm.WuxiaCells.Values.Where(c => c.MarkType == type).Select(c => (c.Coord.q, c.Coord.r)).OrderBy(c => c).ToList();

        /// <summary>
        /// Opens the acting player unit's menu and picks the skill.
        /// </summary>
        public static void Aim(WuxiaUnit unit, string skillId)
        {
            Screen.ClickCell(unit.Cell.Key);
            Screen.OnSkill(skillId);
        }

        /// <summary>
        /// The unit's menu: rest.
        /// </summary>
        public static void Rest(WuxiaUnit unit)
        {
            Screen.ClickCell(unit.Cell.Key);
            Screen.OnRest();
        }
    }
}
