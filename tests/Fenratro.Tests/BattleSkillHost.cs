using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Fenratro.Battle;
using Fenratro.Components;
using Fenratro.Data;
using Fenratro.FSM.Battle;
using Fenratro.Hexagon;
using Fenratro.UI;
using Fenratro.Utility;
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

        public static BattleStateMachine Start(string battleId)
        {
            GameHost.Boot();
            // What the map's loading and InBattle's fade would have made.
            Game.GameListener ??= new GameObject("Listener").AddComponent<GameListener>();
            Game.UI.Open<UIBlackScreen>();
            GameObject go = Game.Resource.Load<GameObject>(GameConfig.BattleFSMPath).Instantiate();
            var fsm = go.GetComponent<BattleStateMachine>();
            fsm.StartBattle(battleId);
            Game.BattleStateMachine = fsm;
            GameHost.Run(3);
            return fsm;
        }

        public static WuxiaCell Cell(int q, int r) => Fsm.BattleManager.GridGenerator[new HexCoord(q, r)];

        public static void Click(int q, int r) => Screen.ClickCell(Cell(q, r).Key);

        /// <summary>
        /// Moves the cursor to the neighbour in the hex direction (0 right, counterclockwise).
        /// </summary>
        public static void Hover(int direction)
        {
            float angle = direction * Mathf.PI / 3f;
            Fsm.CurrentState.OnDPadAxisMove(new Vector2(MathF.Cos(angle), MathF.Sin(angle)));
        }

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

        /// <summary>
        /// What the action writes to the console.
        /// </summary>
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
