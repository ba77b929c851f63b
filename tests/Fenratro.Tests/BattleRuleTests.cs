/*
 * Checks bt0001's rules on a battle manager built without the battle machine. A new game is made,
 * the manager prefab is instantiated, and it is initialised with the area and its grid. The tests
 * then query the grid, the units, the move ranges and paths, the win/lose nodes, a flow graph of
 * result nodes, damage, and buffers. Tests change the manager and units directly and then read
 * back the computed values.
 */
using System.Collections.Generic;
using System.Linq;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Flow;
using Fenratro.Flow.Battle;
using Fenratro.Hexagon;
using Fenratro.Resource;
using Fenratro.Utility;
using UnityEngine;
using Xunit;
using MessageType = Fenratro.Battle.MessageType;

namespace Fenratro.Tests
{
    /// <summary>
    /// The rules of the battle bt0001 (a hex of radius 2 with (0,-1) unwalkable, the player at
    /// (-2,0), the enemy at (2,0), an exit at (2,-2)), built from its rows by the manager prefab.
    /// </summary>
    public class BattleRuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a freshly initialised
        /// manager.
        /// </summary>
        private readonly WuxiaBattleManager manager;

        public BattleRuleTests()
        {
            DataTestHelper.NewGame();
            // The prefab is loaded, instantiated, and its WuxiaBattleManager is taken. Nothing is
            // placed until Initialize runs.
            manager = new ResourceProvider().Load<GameObject>(GameConfig.BattleManager).Instantiate().GetComponent<WuxiaBattleManager>();
            BattleArea area = Game.Data.Get<BattleArea>("bt0001");
            manager.Initialize(area, Game.Data.Get<BattleGrid>(area.BattleMap));
        }

        private WuxiaCell Cell(int q, int r) => manager.GridGenerator[new HexCoord(q, r)];
        private WuxiaUnit Player => manager.UnitGenerator[Faction.Player].Single();
        private WuxiaUnit Enemy => manager.UnitGenerator[Faction.Enemy].Single();

        [Fact]
        public void TheAreaPutsItsUnitsOnTheGridWithTheirCharactersProperties()
        {
            // A hex of radius 2 has 1 + 6 + 12 = 19 cells. The unwalkable (0,-1) is still counted.
            Assert.Equal(19, manager.GridGenerator.HexInfoList.Count);
            Assert.Equal((Cell(-2, 0), Cell(2, 0)), (Player.Cell, Enemy.Cell));
            Assert.Equal((Player, Enemy), (Cell(-2, 0).Unit, Cell(2, 0).Unit));
            Assert.Same(Game.GameData.Character[GameConfig.Player], Player.info);
            Assert.Equal((Player.info.HP, 4, Element.Fire, Enemy.info.Property[CharacterProperty.Max_HP].Value, 3),
                (Player.HP, Player[BattleProperty.Move], Enemy.Element, Enemy[BattleProperty.Max_HP], Enemy[BattleProperty.Move]));
            Assert.Equal(2, manager.UnitGenerator.NumberOfFaction);
            // x is √3 × 2 for q = 2, r = 0, so one hex step along q moves √3 in x.
            Assert.Equal(new Vector3(Mathf.Sqrt(3f) * 2f, 0f, 10f), Enemy.transform.position);
            ElementTable elements = manager.ElementTable;
            // Water over Fire gives 1.2, Fire over Water gives 0.8, and None against Fire stays 1.
            Assert.Equal((1.2f, 0.8f, 1f), (elements[Element.Water, Element.Fire], elements[Element.Fire, Element.Water], elements[Element.None, Element.Fire]));
        }

        [Fact]
        public void AUnitWalksAroundUnwalkableCellsAndEnemies()
        {
            List<WuxiaCell> range = manager.GetMoveRange(Player);
            // Three of the 19 cells are left out, among them (0,-1) and the enemy's cell.
            Assert.Equal(16, range.Count);
            Assert.DoesNotContain(Cell(0, -1), range);
            Assert.DoesNotContain(Enemy.Cell, range);

            // The path runs from the goal backwards and leaves out the start. The hex distance
            // from (-2,0) to (2,-2) is max(4, 2, 2) = 4, so four cells means the path around
            // (0,-1) costs no extra step.
            List<WuxiaCell> path = manager.GetWalkPath(Player.Cell, Cell(2, -2), range, Faction.Player);
            Assert.Equal(4, path.Count);
            Assert.Same(Cell(2, -2), path[0]);
            Assert.Equal(1, HexCoord.Distance(Player.Cell.Coord, path[3].Coord));
            Assert.DoesNotContain(Cell(0, -1), path);
            // With an empty range no cell can be walked, so the path is empty even though (1,1)
            // exists.
            Assert.Empty(manager.GetWalkPath(Player.Cell, Cell(1, 1), new List<WuxiaCell>(), Faction.Player));

            List<WuxiaCell> enemyRange = manager.GetMoveRange(Enemy);
            Assert.DoesNotContain(Cell(-2, 0), enemyRange);
            // The enemy's Move of 3 bounds its range to hex distance 3.
            Assert.All(enemyRange, cell => Assert.True(HexCoord.Distance(cell.Coord, Enemy.Cell.Coord) <= 3));
        }

        [Fact]
        public void WinAndLoseNodes()
        {
            WuxiaBattleWinLose winLose = manager.BattleWinLose;
            // A lose node for turn 1, checked at EndUnit with Turn set to 2, does not end the
            // battle.
            winLose.AddLoseNode("turn", WinLoseOption.Turn, "1");
            winLose.Turn = 2;
            winLose.CheckWinLose(BattleEventToggleTime.EndUnit);
            Assert.Equal(WinLoseType.None, winLose.Type);
            winLose.RemoveLoseNode("turn");
            winLose.CheckWinLose(BattleEventToggleTime.EndTurn);
            Assert.Equal(WinLoseType.None, winLose.Type);

            // With the enemy gone and a lose node that has no condition, the result is Lose, not
            // the win_enemy win.
            manager.UnitGenerator.OnUnitDestory(Enemy, true);
            winLose.AddLoseNode("lose", WinLoseOption.None);
            winLose.CheckWinLose(BattleEventToggleTime.EndUnit);
            Assert.Equal(WinLoseType.Lose, winLose.Type);

            // Type is reset by hand, and with both nodes removed nothing decides the battle.
            winLose.Type = WinLoseType.None;
            winLose.RemoveLoseNode("lose");
            winLose.RemoveWinNode("win_enemy");
            winLose.CheckWinLose(BattleEventToggleTime.EndUnit);
            Assert.Equal(WinLoseType.None, winLose.Type);

            // The player is moved onto the exit (2,-2) by hand: the old cell is cleared and then
            // the unit's cell is set. The area's exit win node then fires at EndMove.
            Player.Cell.Unit = null;
            Player.Cell = Cell(2, -2);
            winLose.CheckWinLose(BattleEventToggleTime.EndMove);
            Assert.Equal(WinLoseType.Win, winLose.Type);
        }

        [Fact]
        public void ScheduleNodesAddAndRemoveTheBattlesNodes()
        {
            var graph = BaseFlowGraph.FromJson<BattleBehaviourGraph>(
                "[{\"$type\":\"Fenratro.Flow.Battle.BattleResultLoseFaction, Fenratro\",\"WinLoseID\":\"allies\",\"Faction\":\"Teamofplayer\"}," +
                "{\"$type\":\"Fenratro.Flow.Battle.BattleResultLoseCharacterExit, Fenratro\",\"WinLoseID\":\"-2,2,0\",\"TargetID\":\"en0101\"}," +
                "{\"$type\":\"Fenratro.Flow.Battle.BattleResultWinRemove, Fenratro\",\"WinLoseID\":\"2,-2,0\"}," +
                "{\"$type\":\"Fenratro.Flow.Battle.BattleResultLoseRemove, Fenratro\",\"WinLoseID\":\"lose_player\"}]");
            // Before the manager variable is set, evaluating the graph gives Error.
            Assert.Equal(Status.Error, graph.GetValue<Status>());

            graph.SetVariable(nameof(WuxiaBattleManager), manager);
            Assert.Equal(Status.Success, graph.GetValue<Status>());
            WuxiaBattleWinLose winLose = manager.BattleWinLose;
            // The two lose nodes are added in order. The exit win node and lose_player are
            // removed, so only win_enemy is left to win.
            Assert.Equal(new[] { ("allies", WinLoseOption.FactionDefeat, "2"), ("-2,2,0", WinLoseOption.CharacterExit, "en0101") },
                winLose.Lose.Select(n => (n.ID, n.Type, (string)n.Value1)));
            Assert.Equal(new[] { "win_enemy" }, winLose.Win.Select(n => n.ID));

            // After the graph runs, a BeginTurn check decides the battle as Lost.
            winLose.CheckWinLose(BattleEventToggleTime.BeginTurn);
            Assert.Equal(WinLoseType.Lose, winLose.Type);
        }

        [Fact]
        public void DamageKeepsHpWithinItsBoundsAndAUnitAtZeroDies()
        {
            var dead = new List<bool>();
            Enemy.UnitDestroyed += (sender, e) => dead.Add(e.isDead);
            int max = Enemy[BattleProperty.Max_HP];
            // Damage is added to HP, so a positive amount heals and a negative one hurts. The heal
            // stops at Max_HP, the first hit leaves the unit alive without an event, and the
            // killing hit stops at 0 and raises UnitDestroyed once with isDead true.
            Enemy.Damage(50, MessageType.Recovery);
            Assert.Equal(max, Enemy.HP);
            Enemy.Damage(-30, MessageType.Damage);
            Assert.Equal((max - 30, 0), (Enemy.HP, dead.Count));
            Enemy.Damage(-max, MessageType.Damage);
            Assert.Equal(0, Enemy.HP);
            Assert.Equal(new List<bool> { true }, dead);
        }

        [Fact]
        public void AnElixirOnABattleUnitClearsABadBufferAndGivesAGoodOneThatWearsOff()
        {
            Player.AddBuffer("bf0002", false);
            Player.AddBuffer("bf9999", false);
            Game.GameData.Inventory.Add("it040003");
            Game.GameData.Inventory.UseProps("it040003", Player);
            var changes = new List<WuxiaUnit>();
            // The handler is subscribed only after the elixir, so its own changes are not counted.
            Player.Changed += changes.Add;

            // Only taking off a buffer the unit has changes it: bf0002 is gone, bf0001 acts twice.
            Player.RemoveBuffer("bf0002");
            // At the first EndUnit tick the buffer does not yet change the unit; only the second
            // tick does.
            Player.OnBufferEvent(BufferTiming.EndUnit);
            Assert.Empty(changes);
            Player.OnBufferEvent(BufferTiming.EndUnit);
            Assert.Single(changes);
        }
    }
}
