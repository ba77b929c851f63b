/*
 * Checks the battle machine through the main machine's BATTLE event. A new game is put in play,
 * BATTLE is sent, and frames are stepped until Game.BattleStateMachine exists. Frames then run
 * until the battle machine reaches a named state. Clicks go through the shown UIBattle, so each
 * test drives the same path as play. The tests cover the opening, the trial boost, click-walking,
 * winning at the exit, turn order, the turn-limit loss and its return to the world, a battle on
 * another map, and a bad battle id.
 */
using System.Collections.Generic;
using System.Linq;
using Fenratro.Battle;
using Fenratro.Components;
using Fenratro.Data;
using Fenratro.FSM.Battle;
using Fenratro.FSM.Main;
using Fenratro.Hexagon;
using Fenratro.UI;
using UnityEngine;
using Xunit;

namespace Fenratro.Tests
{
    /// <summary>
    /// Battles entered through the main machine's BATTLE event after a new
    /// game's opening on S0605. bt0001 is on S0605, bt0002 on S0202; their schedule adds a lose
    /// node at turn 1 when the battle begins. In bt0003 the player at (0,0) has a friend at
    /// (-1,1).
    /// </summary>
    public class BattleMachineTests : WorldTestHelper
    {
        /// <summary>
        /// Set by WaitForBattle and not cleared after that, so it still refers to the machine once
        /// the main machine has dropped it.
        /// </summary>
        private BattleStateMachine fsm;

        /// <summary>
        /// Null while no state is enabled, which lets RunBattleUntil compare it before the opening
        /// starts.
        /// </summary>
        private string State => fsm.enabledState?.stateName;
        /// <summary>
        /// Single throws unless the faction has exactly one unit. In bt0003 this holds for the
        /// player, since its teammate is in Teamofplayer, but Enemy is not used there.
        /// </summary>
        private WuxiaUnit Player => fsm[Faction.Player].Single();
        private WuxiaUnit Enemy => fsm[Faction.Enemy].Single();
        private WuxiaCell Cell(int q, int r) => fsm.BattleManager.GridGenerator[new HexCoord(q, r)];

        /// <summary>
        /// Sends BATTLE and runs frames until the battle machine is made.
        /// </summary>
        private void StartBattle(string id)
        {
            NewGameInPlay();
            Game.FSM.SendEvent("BATTLE", new BattleEventArgs { BattleId = id });
            WaitForBattle();
        }

        private void WaitForBattle()
        {
            // The loop is capped at 300 frames. If the machine never appears, fsm stays null and
            // the first use of it fails the test.
            for (int i = 0; i < 300 && Game.BattleStateMachine == null; i++)
                HostLoop.Step(GameHost.Frame);
            fsm = Game.BattleStateMachine;
        }

        /// <summary>
        /// Runs frames until the battle machine is in the state (at most 10 seconds).
        /// </summary>
        private void RunBattleUntil(string state)
        {
            // 300 frames at GameHost.Frame make up the 10 seconds of the summary. The final Assert
            // reports the state that was reached when the wait runs out.
            for (int i = 0; i < 300 && State != state; i++)
                HostLoop.Step(GameHost.Frame);
            Assert.Equal(state, State);
        }

        [Fact]
        public void TheOpeningHoldsForTheScheduleThenFacesTheEnemiesAndGivesThePlayerTheFirstTurn()
        {
            StartBattle("bt0001");
            WuxiaUnit selected = null;
            // The handler is subscribed before the opening runs, so the first selection made for
            // the player's turn is caught.
            fsm.UnitChange += unit => selected = unit;
            // The battle is on the current map, so no load happens. The player's world model is
            // hidden, and GameData records the battle.
            Assert.Equal(("InBattle", "S0605", false, true), (GameHost.State, Game.GameData.MapId, PlayerModel.activeSelf, Game.GameData.InBattle));
            Assert.Equal("OnEvent", State);
            Assert.True(fsm.OnEvent);

            // One frame takes the machine from OnEvent to BeginBattle, and by then the schedule's
            // lose_turn node has been added.
            HostLoop.Step(GameHost.Frame);
            Assert.Equal("BeginBattle", State);
            Assert.Equal(new[] { "lose_turn" }, fsm.WinLose.Lose.Where(n => n.Type == WinLoseOption.Turn).Select(n => n.ID));

            RunBattleUntil("WaitInput");
            Assert.Equal((1, Faction.Player, GameCamera.CameraMode.Battle), (fsm.Turn, fsm.CurrentFaction, Game.MainCamera.Mode));
            Assert.Same(Player, selected);
            Assert.Same(Player.Cell, fsm.SelectedCell);
            // A dot product of 1 with +x means the player at (-2,0) faces the enemy at (2,0), and
            // -1 means the enemy faces back. This is checked to three digits.
            Assert.Equal(1f, Vector3.Dot(Player.transform.forward, new Vector3(1, 0, 0)), 3);
            Assert.Equal(-1f, Vector3.Dot(Enemy.transform.forward, new Vector3(1, 0, 0)), 3);
            UIBattle ui = GameHost.Shown<UIBattle>();
            Assert.False(ui.IsLoading);
            Assert.Equal(1, ui.battle_round.Round);
            Assert.Equal(new[] { Player, Enemy }, ui.billborard.Units);
            // (2,-2) is the exit, and it is marked because it lies within the player's move range.
            Assert.Equal(CellMarkType.MoveRange, Cell(2, -2).MarkType);
        }

        [Fact]
        public void ATrialBattleBoostsItsEnemies()
        {
            StartBattle("modShilian_bt_0001");
            int maxHp = Enemy.GetBaseProperty(BattleProperty.Max_HP);
            RunBattleUntil("WaitInput");
            // Entered twice (the schedule's event comes back to BeginBattle), boosted once: (1² + 1²)².
            Assert.Equal(maxHp + 4, Enemy[BattleProperty.Max_HP]);
            Assert.Equal(Enemy[BattleProperty.Max_HP], Enemy.HP);
            // The trial leaves the enemy's Move at 0 or 1.
            Assert.InRange(Enemy[BattleProperty.Move], 0, 1);
            // Only enemies are boosted; the player's Max_HP stays at its base value.
            Assert.Equal(Player.GetBaseProperty(BattleProperty.Max_HP), Player[BattleProperty.Max_HP]);
        }

        [Fact]
        public void AClickedCellIsWalkedToByTheShortPathPastAFriend()
        {
            StartBattle("bt0003");
            RunBattleUntil("WaitInput");
            var times = new List<BattleEventToggleTime>();
            fsm.BattleEvent += times.Add;
            UIBattle ui = GameHost.Shown<UIBattle>();
            WuxiaUnit friend = Cell(-1, 1).Unit;

            // Clicking a friend's cell neither selects a target nor moves, so the machine stays in
            // WaitInput.
            ui.ClickCell(friend.Cell.Key);
            Assert.Equal("WaitInput", State);
            // (-2,2) is two steps from (0,0), and the short path goes through the friend's cell. A
            // unit may pass a friend but not stop on it.
            ui.ClickCell(Cell(-2, 2).Key);
            Assert.Equal("UnitMove", State);
            // Only the target and the friend's cell carry WalkPath; the starting cell (0,0) is not
            // marked.
            Assert.Equal(new[] { Cell(-2, 2), Cell(-1, 1) }, fsm.WuxiaCells.Values.Where(c => c.MarkType == CellMarkType.WalkPath));
            RunBattleUntil("WaitInput");
            Assert.Equal((Cell(-2, 2), Player, friend), (Player.Cell, Cell(-2, 2).Unit, Cell(-1, 1).Unit));
            Assert.Null(Cell(0, 0).Unit);
            Assert.Equal(Cell(-2, 2).transform.position, Player.transform.position);
            // A single move raises EndMove once and no other battle event.
            Assert.Equal(new[] { BattleEventToggleTime.EndMove }, times);
            Assert.Same(Player, ui.MenuUnit);
            // Move and path marks are cleared after the walk, on the passed cell and on the others
            // alike.
            Assert.Null(Cell(-1, 1).MarkType);
            Assert.Null(Cell(0, 1).MarkType);
        }

        [Fact]
        public void WalkingOntoTheExitWinsTheBattleAtTheEndOfTheMove()
        {
            StartBattle("bt0001");
            RunBattleUntil("WaitInput");
            // The key of the exit cell (2,-2), in the format Cell.Key gives.
            GameHost.Shown<UIBattle>().ClickCell("2,-2,0");
            // The result is not set by the click; it is set only when the move ends.
            Assert.Equal(WinLoseType.None, fsm.WinLose.Type);
            RunBattleUntil("EndBattle");
            Assert.Equal((WinLoseType.Win, 1), (fsm.WinLose.Type, fsm.Turn));
        }

        [Fact]
        public void TurnsPassFromFactionToFactionUntilTheTurnLimitLosesTheBattle()
        {
            NewGameInPlay();
            Vector3 rigBefore = Game.MainCamera.transform.position;
            Game.FSM.SendEvent("BATTLE", new BattleEventArgs { BattleId = "bt0001" });
            WaitForBattle();
            RunBattleUntil("WaitInput");
            UIBattle ui = GameHost.Shown<UIBattle>();
            Player[BattleLiberatedState.InfiniteAction] = 1;
            ui.ClickCell(Player.Cell.Key);
            ui.OnRest();

            Assert.Equal("WaitInput", State);
            Assert.Equal((false, 0, Faction.Player), (Player.IsEndUnit, Player[BattleLiberatedState.InfiniteAction], fsm.CurrentFaction));
            ui.ClickCell(Player.Cell.Key);
            ui.OnRest();

            // With the flag gone, the second rest ends the player's turn, so the enemy faction
            // acts in turn 1.
            Assert.Equal("AIAction", State);
            Assert.Equal((1, Faction.Enemy, true), (fsm.Turn, fsm.CurrentFaction, Player.IsEndUnit));
            Assert.False(Enemy.IsEndUnit);
            RunBattleUntil("EndBattle");
            // The lose comes once turn 2 is reached, which ends the battle with Lose both in the
            // machine and on the screen.
            Assert.Equal((2, WinLoseType.Lose), (fsm.Turn, fsm.WinLose.Type));
            Assert.Equal(WinLoseType.Lose, ui.Result);

            // RunUntil waits up to 5 seconds for the main machine to leave the battle.
            RunUntil("InGame", 5);
            Assert.Equal((true, false, false), (PlayerModel.activeSelf, Game.GameData.InBattle, ui.gameObject.activeSelf));
            Assert.Equal(GameCamera.CameraMode.LimitFollow, Game.MainCamera.Mode);
            Assert.Null(Game.BattleStateMachine);
            GameHost.Run(1);
            // fsm was never reassigned, so this passes only through == on the machine's type,
            // which counts the machine as gone after another second.
            Assert.True(fsm == null);
            // After the battle the camera goes back to its saved anchor, and the rig ends where it
            // stood before the battle.
            Assert.Equal(Game.GameData.CameraData.AnchorPoint, Game.MainCamera.anchorPoint);
            Assert.Equal(rigBefore, Game.MainCamera.transform.position);
        }

        [Fact]
        public void ABattleOnAnotherMapLoadsThatMapFirst()
        {
            NewGameInPlay();
            Game.FSM.SendEvent("BATTLE", new BattleEventArgs { BattleId = "bt0002" });
            // bt0002 is on S0202, not the current S0605, so the main machine first passes through
            // Loading with that map.
            RunUntil("Loading", 2);
            Assert.Equal("S0202", Assert.IsType<LoadingEventArgs>(Game.FSM.eventArgs).MapId);

            WaitForBattle();
            RunBattleUntil("WaitInput");
            Assert.Equal(("S0202", false), (Game.GameData.MapId, PlayerModel.activeSelf));
        }

        [Fact]
        public void ABattleWithoutAnIdOrAGridLogsAndEnds()
        {
            NewGameInPlay();
            // An empty id gives the first log line below and bt9999, which has no grid, the
            // second. After each, the main machine must be back in the world with no battle
            // machine.
            foreach (string id in new[] { "", "bt9999" })
            {
                Game.FSM.SendEvent("BATTLE", new BattleEventArgs { BattleId = id });
                RunUntil("InGame", 2);
                Assert.Null(Game.BattleStateMachine);
                Assert.Equal((true, false), (PlayerModel.activeSelf, Game.GameData.InBattle));
            }
            Assert.Contains("進入戰鬥時出問題, 沒有戰鬥編號", output.ToString());
            Assert.Contains("進入戰鬥時出問題, 沒有戰鬥場景編號", output.ToString());
        }
    }
}
