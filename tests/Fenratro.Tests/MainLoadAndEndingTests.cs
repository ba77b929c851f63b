/*
 * Exercises saving and loading from the menu, and the ending sequence, through the real Game. One
 * test saves a game in play to auto slot 3, returns to the menu and loads that slot back. Others
 * check that an empty slot does nothing. Endings play in turn with their music, then either reboot
 * to the menu map with a new GameData or go on to a cinematic keeping the old one. Return-to-menu
 * takes the same reboot path.
 */
using Fenratro.Data;
using Fenratro.FSM.Main;
using Fenratro.Manager;
using Fenratro.UI;
using UnityEngine;
using Xunit;

namespace Fenratro.Tests
{
    /// <summary>
    /// Loading a saved game from the menu, and the endings, through the real Game.
    /// </summary>
    public class MainLoadAndEndingTests : WorldTestHelper
    {
        [Fact]
        public void AFilledSlotLoadsItsGameAndGoesToItsMapAndPlace()
        {
            NewGameInPlay();
            Game.GameData.Money = 4321;
            PlayerModel.transform.position = new Vector3(1, 0, 2);
            PlayerModel.transform.forward = new Vector3(1, 0, 0);
            // Await steps frames while the save task runs, for up to ten seconds, and then
            // rethrows any failure from the task.
            GameHost.Await(Game.SaveAsync(GamePlatform.SaveFileName(3, GameSaveType.Auto)));
            Game.FSM.SendEvent("UI_RETURNMENU");
            RunUntil("MainMenu", 5);

            GameHost.Shown<UIMain>().LoadGamePressed();
            // Opening the save screen logs the auto slot list, which must show slot 03 as filled.
            Assert.Contains("Auto 20 slots, filled: 03 宋遠舟 year 1 month 1", output.ToString());
            // Choosing the filled slot replaces GameData with the saved money and map at once,
            // then loads with a Custom, forced map load. Once InGame, the player stands at the
            // saved position and facing.
            GameHost.Shown<UISaveLoad>().Select(3, GameSaveType.Auto);

            Assert.Equal("Loading", GameHost.State);
            Assert.Equal((4321, "S0605"), (Game.GameData.Money, Game.GameData.MapId));
            var args = Assert.IsType<LoadingEventArgs>(Game.FSM.eventArgs);
            Assert.Equal(("S0605", LoadType.Custom, TimeStage.Default), (args.MapId, args.LoadType, args.TimeStage));
            Assert.True(args.IsForceLoadMap);
            RunUntil("InGame", 5);
            Assert.Equal(new Vector3(1, 0, 2), PlayerModel.transform.position);
            Assert.True(Vector3.Angle(new Vector3(1, 0, 0), PlayerModel.transform.forward) < 0.1f);
        }

        [Fact]
        public void AnEmptySlotLoadsNothing()
        {
            GameHost.BootToMenu();
            GameData game = Game.GameData;
            GameHost.Shown<UIMain>().LoadGamePressed();

            // Auto slot 0 and slot 20 of the default type are both empty: the state, the GameData
            // instance and the open screen all stay as they were.
            GameHost.Shown<UISaveLoad>().Select(0, GameSaveType.Auto);
            GameHost.Shown<UISaveLoad>().Select(20);

            Assert.Equal("MainMenu", GameHost.State);
            Assert.Same(game, Game.GameData);
            Assert.NotNull(GameHost.Shown<UISaveLoad>());
        }

        [Fact]
        public void EndingsShowInTurnWithTheirMusicThenTheGameRebootsToTheMenuMap()
        {
            GameHost.BootToMenu();
            GameData game = Game.GameData;
            // Endings and Musics pair by index: each NextEnding moves to the next ending and its
            // track. After the last one, with no cinematic, the game reloads as a return to the
            // menu with a new GameData on the Main map.
            Game.FSM.SendEvent("ENDGAME", new EndGameEventArgs { Endings = { "ed01", "ed02" }, Musics = { "In_end_01.wav", "In_end_02.wav" } });

            Assert.Equal("EndGame", GameHost.State);
            Assert.Null(GameHost.Shown<UIMain>());
            Assert.Equal("In_end_01.wav", Game.MusicPlayer.current_music);
            GameHost.Shown<UIEnding>().NextEnding();
            Assert.Equal(("EndGame", "In_end_02.wav"), (GameHost.State, Game.MusicPlayer.current_music));

            GameHost.Shown<UIEnding>().NextEnding();
            Assert.Equal("Loading", GameHost.State);
            Assert.True(Assert.IsType<LoadingEventArgs>(Game.FSM.eventArgs).IsReturnMain);
            Assert.NotSame(game, Game.GameData);
            Assert.Equal("Main", Game.GameData.MapId);
        }

        [Fact]
        public void EndingsWithACinematicGoOnToItWithoutAReboot()
        {
            GameHost.BootToMenu();
            GameData game = Game.GameData;
            // With a CinematicId, finishing the last ending closes UIEnding and enters InCinematic
            // instead, keeping the same GameData.
            Game.FSM.SendEvent("ENDGAME", new EndGameEventArgs { Endings = { "ed01" }, Musics = { "In_end_01.wav" }, CinematicId = "m9901" });

            GameHost.Shown<UIEnding>().NextEnding();

            Assert.Null(GameHost.Shown<UIEnding>());
            Assert.Equal("InCinematic", GameHost.State);
            Assert.Equal("m9901", Assert.IsType<CinematicEventArgs>(Game.FSM.eventArgs).CinematicId);
            Assert.Same(game, Game.GameData);
        }

        [Fact]
        public void ReturningToTheMenuRebootsWithoutEndings()
        {
            GameHost.BootToMenu();
            GameData game = Game.GameData;

            // Returning to the menu takes the same reboot as the endings: it loads with
            // IsReturnMain and a fresh GameData on the Main map.
            Game.FSM.SendEvent("UI_RETURNMENU");

            Assert.Equal("Loading", GameHost.State);
            Assert.True(Assert.IsType<LoadingEventArgs>(Game.FSM.eventArgs).IsReturnMain);
            Assert.NotSame(game, Game.GameData);
            Assert.Equal("Main", Game.GameData.MapId);
        }
    }
}
