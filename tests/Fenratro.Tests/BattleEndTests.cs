/*
 * Checks how bt0003, trial, menu-return and lost battles end. It uses BattleSkillHost to start a
 * battle and aim a skill, and GameHost.Run to let time pass. Each test checks the result on the
 * battle screen, the drops or experience gained, and the main machine's next state and event
 * arguments. A win is forced with a one-shot skill, and a loss by resting on bt0004.
 */
using System;
using System.Linq;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.FSM.Battle;
using Fenratro.FSM.Main;
using Fenratro.UI;
using Xunit;
using static Fenratro.Tests.BattleSkillHost;

namespace Fenratro.Tests
{
    /// <summary>
    /// Battles won by a one-shot skill, and lost.
    /// </summary>
    public class BattleEndTests : IDisposable
    {
        /// <summary>
        /// mod_ShilianLayer is static and outlives a test, so the trial test's value of 50 is put
        /// back to 1 after each test.
        /// </summary>
        public void Dispose()
        {
            GameConfig.mod_ShilianLayer = 1;
        }

        /// <summary>
        /// The acting player's one-shot skill aimed at the cell.
        /// </summary>
        private static void OneShot(string skillId, int q, int r)
        {
            // With One_Shot the damage equals the target's current HP. Hit 200 keeps the hit
            // chance, which is Hit minus the target's Dodge, above 100%.
            Player[BattleLiberatedState.One_Shot] = 1;
            Player[BattleProperty.Hit] = 200;
            Aim(Player, skillId);
            Click(q, r);
        }

        [Fact]
        public void AWonBattleAddsTheDropsToTheInventoryAndEnds()
        {
            BattleStateMachine fsm = Start("bt0003");
            WuxiaUnit player = Player;
            player.info.LearnSkill("ma030101", false, true);
            Inventory inventory = Game.GameData.Inventory;
            // The count is taken before the battle so that items already held don't matter; a win
            // must add exactly two of these items in total.
            int drops = inventory.PropsCount("it040001") + inventory.PropsCount("it040002");

            OneShot("ma030101", 0, 1);
            GameHost.Run(1.5f);
            Assert.Empty(Fsm[Faction.Enemy]);
            Assert.Equal("EndBattle", State);
            Assert.Equal(WinLoseType.Win, Screen.Result);
            Assert.Equal(drops + 2, inventory.PropsCount("it040001") + inventory.PropsCount("it040002"));

            player.HP -= 7;
            GameHost.Run(2.5f);
            Assert.Equal("InGame", GameHost.State);
            Assert.False(fsm.BattleManager.InBattle);
            Assert.Null(Game.BattleStateMachine);
            Assert.Null(GameHost.Shown<UIBattle>());
            Assert.Equal(player.HP, Game.GameData.Character[GameConfig.Player].HP);
        }

        [Fact]
        public void AWonTrialBattleGivesTheModsRewards()
        {
            GameConfig.mod_ShilianLayer = 50;
            Start("modShilian_bt_0001");
            CharacterInfoData player = Player.info;
            // Level and experience are folded into one number per skill or mantra: level 2 with
            // 300 exp counts 2300. A larger total afterwards means some progress was gained.
            int exp = player.Skill.Values.Sum(s => s.Level * 1000 + s.Exp) + player.Mantra.Values.Sum(m => m.Level * 1000 + m.Exp);

            // The first click walks the player to (1,0), and the second lets the move finish
            // before the one-shot aims at (2,0).
            Click(1, 0);
            GameHost.Run(1);
            OneShot("ma010101", 2, 0);
            GameHost.Run(1.5f);
            Assert.Equal(WinLoseType.Win, Screen.Result);
            Assert.Equal(1, Game.GameData.Inventory.PropsCount("it101099"));
            Assert.True(player.Skill.Values.Sum(s => s.Level * 1000 + s.Exp) + player.Mantra.Values.Sum(m => m.Level * 1000 + m.Exp) > exp);
        }

        [Fact]
        public void ABattleEndedToTheMenuLeavesWithoutAResult()
        {
            BattleStateMachine fsm = Start("bt0003");

            // An end that returns to the menu leaves the result at None and goes straight to
            // Loading with IsReturnMain set.
            fsm.SendEvent(BattleStateMachine.ENDBATTLE, new EndBattleEventArgs { ReturnMainMenu = true });
            Assert.Equal(WinLoseType.None, fsm.UI.Result);
            Assert.False(fsm.BattleManager.InBattle);
            Assert.Equal("Loading", GameHost.State);
            Assert.True(Assert.IsType<LoadingEventArgs>(Game.FSM.eventArgs).IsReturnMain);
        }

        [Fact]
        public void ALostBattlePlaysItsLoseMovie()
        {
            BattleStateMachine fsm = Start("bt0004");

            // The player rests, the enemy's turn follows, and the battle is lost within two
            // seconds. Two more seconds then hand over to the lose movie.
            Rest(Player);
            GameHost.Run(2f);
            Assert.Equal(("EndBattle", WinLoseType.Lose), (fsm.enabledState.stateName, fsm.UI.Result));

            GameHost.Run(2f);
            Assert.Equal("InCinematic", GameHost.State);
            Assert.Equal("bm0004_lose", Assert.IsType<CinematicEventArgs>(Game.FSM.eventArgs).CinematicId);
        }
    }
}
