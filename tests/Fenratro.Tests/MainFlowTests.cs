/*
 * Boots the real Game through GameHost and follows its main state machine by stateName. Boot stops
 * on the title over a map scene, and skipping the opening goes straight to loading. Finishing the
 * title plays a movie before the menu, each with its own music, and the menu's screens and movie
 * return to it. New Game leads through registration to loading the default map with a cinematic.
 * GameConfig is static, so a flag one test sets must be reset in Dispose.
 */
using System;
using Fenratro.FSM.Main;
using Fenratro.UI;
using UnityEngine.SceneManagement;
using Xunit;

namespace Fenratro.Tests
{
    /// <summary>
    /// The real Game start and main state machine from the title to a new game.
    /// </summary>
    public class MainFlowTests : IDisposable
    {
        public void Dispose()
        {
            // Resets the skip flag set by one test so that later tests boot through the title.
            GameConfig.IsSkipOpening = false;
        }

        [Fact]
        public void BootLoadsATitleSceneThenShowsTheTitle()
        {
            GameHost.Boot();

            Assert.Equal("Title", GameHost.State);
            Assert.NotNull(GameHost.Shown<UITitle>());
            Assert.Null(GameHost.Shown<UILoading>());
            // The title runs over a loaded map scene whose id matches the M##_## pattern and names
            // the active scene; the main camera is also the culler's camera.
            Assert.Matches("^M[0-9]{2}_[0-9]{2}$", Game.GameData.MapId);
            Assert.Equal(Game.GameData.MapId, SceneManager.GetActiveScene().name);
            Assert.NotNull(Game.MainCamera.Camera);
            Assert.Same(Game.MainCamera.Camera, Game.Culler.CullingCamera);
        }

        [Fact]
        public void SkippingTheOpeningGoesStraightToLoading()
        {
            GameConfig.IsSkipOpening = true;
            // Only Start is called and no frame is run: Awake alone moves the machine straight to
            // Loading with the default map.
            GameHost.Start();

            Assert.Equal("Loading", GameHost.State);
            var args = Assert.IsType<LoadingEventArgs>(Game.FSM.eventArgs);
            Assert.True(args.IsLoadNpcAndEventCube);
            Assert.Equal(GameConfig.DefaultMapId, args.MapId);
        }

        [Fact]
        public void TheTitlePlaysTheTitleMovieThenTheMenuShowsWithItsTheme()
        {
            GameHost.Boot();
            Game.UI.Get<UITitle>().OnFinish();

            // Finishing the title enters Movie with the title video and its mood music. The video
            // lasts half a second, so at 0.4 s the state is still Movie, and by 1.4 s the menu and
            // its theme have taken over.
            Assert.Equal("Movie", GameHost.State);
            Assert.Equal("Title_chs.mp4", Assert.IsType<MovieEventArgs>(Game.FSM.eventArgs).MovieID);
            Assert.Null(GameHost.Shown<UITitle>());
            Assert.NotNull(GameHost.Shown<UITheater>());
            Assert.Equal("In_mood_01.wav", Game.MusicPlayer.current_music);
            GameHost.Run(0.4f);
            Assert.Equal("Movie", GameHost.State);

            GameHost.Run(1);
            Assert.Equal("MainMenu", GameHost.State);
            Assert.NotNull(GameHost.Shown<UIMain>());
            Assert.Null(GameHost.Shown<UITheater>());
            Assert.Equal("In_theme_01.wav", Game.MusicPlayer.current_music);
        }

        [Fact]
        public void MenuScreensGoBackToTheMenu()
        {
            GameHost.BootToMenu();
            UIMain menu = GameHost.Shown<UIMain>();

            // The same menu instance is hidden and then shown again, so the menu stays alive while
            // the option and save-load screens are open.
            menu.OptionPressed();
            Assert.Null(GameHost.Shown<UIMain>());
            GameHost.Shown<UIOption>().Back();
            Assert.Null(GameHost.Shown<UIOption>());
            Assert.NotNull(GameHost.Shown<UIMain>());

            menu.LoadGamePressed();
            Assert.Null(GameHost.Shown<UIMain>());
            GameHost.Shown<UISaveLoad>().Back();
            Assert.Null(GameHost.Shown<UISaveLoad>());
            Assert.NotNull(GameHost.Shown<UIMain>());

            // The member list is a movie that returns to MainMenu by itself within a second.
            menu.MemberListPressed();
            Assert.Equal("Movie", GameHost.State);
            Assert.Equal("Member_chs.mp4", Assert.IsType<MovieEventArgs>(Game.FSM.eventArgs).MovieID);
            GameHost.Run(1);
            Assert.Equal("MainMenu", GameHost.State);
            Assert.NotNull(GameHost.Shown<UIMain>());
        }

        [Fact]
        public void ANewGameLoadsTheDefaultMapWithTheOpeningCinematic()
        {
            GameHost.BootToMenu();
            GameHost.Shown<UIMain>().NewGamePressed();
            // Entering the game moves to Loading with the S0605 map and the m1101101_00 cinematic.
            // The registration screen is removed from the UI manager, not just hidden.
            GameHost.Shown<UIRegistration>().OnEnterGame();

            Assert.Equal("Loading", GameHost.State);
            var args = Assert.IsType<LoadingEventArgs>(Game.FSM.eventArgs);
            Assert.Equal("S0605", args.MapId);
            Assert.Equal("m1101101_00", args.CinematicId);
            Assert.True(args.IsLoadNpcAndEventCube);
            Assert.Null(Game.UI.Get<UIRegistration>());
        }

        [Fact]
        public void LeavingTheRegistrationReturnsToTheMenuAndDropsIt()
        {
            GameHost.BootToMenu();
            UIMain menu = GameHost.Shown<UIMain>();
            menu.NewGamePressed();
            UIRegistration registration = GameHost.Shown<UIRegistration>();
            Assert.Null(GameHost.Shown<UIMain>());

            // Leaving the registration takes a frame or so: after 0.1 s the menu is back and the
            // screen is destroyed, which the Unity == overload reports as null. A second New Game
            // builds a fresh one.
            registration.OnEnterMain();
            GameHost.Run(0.1f);
            Assert.Equal("MainMenu", GameHost.State);
            Assert.NotNull(GameHost.Shown<UIMain>());
            Assert.True(registration == null);
            Assert.Null(Game.UI.Get<UIRegistration>());

            menu.NewGamePressed();
            Assert.NotNull(GameHost.Shown<UIRegistration>());
        }
    }
}
