/*
 * Runs whole cinematics through the main state machine on the running game host. The cases are the
 * opening reached from a new game, one sent as a CINEMATIC event, one left for a UI and resumed,
 * the empty, missing and failing inputs, and the flow action that starts one. Each test moves
 * simulated time forward with GameHost.Run or RunUntil, then checks the host state, the camera,
 * spawned effects and the lines gathered in output.
 */
using System.Linq;
using Fenratro.FSM.Main;
using Fenratro.UI;
using UnityEngine;
using Xunit;

namespace Fenratro.Tests
{
    /// <summary>
    /// Cinematics through the main machine's CINEMATIC event.
    /// </summary>
    public class CinematicTests : WorldTestHelper
    {
        [Fact]
        public void TheOpeningPlaysItsClipsWithTheirEffectsThenPlayBeginsOnTheMap()
        {
            GameHost.BootToMenu();
            GameHost.Shown<UIMain>().NewGamePressed();
            GameHost.Shown<UIRegistration>().OnEnterGame();
            RunUntil("InCinematic", 2);
            // The black screen fades out, the effects preload for a second, then the clips play.
            GameHost.Run(1.4f);

            Assert.Contains("plays m1101101_wake", output.ToString());
            Assert.Equal(Components.GameCamera.CameraMode.Custom, Game.MainCamera.Mode);
            GameHost.Run(0.5f);
            // Single fails unless exactly one wake effect clone exists; it must hang under the
            // player model.
            var effect = Object.FindObjectsOfType<Transform>().Single(t => t.name == "fx_wake(Clone)");
            Assert.Same(PlayerModel.transform, effect.parent);
            GameHost.Run(1.2f);
            // Unity's overloaded equality makes a destroyed object compare equal to null, so this
            // checks the effect is gone 1.2 seconds later.
            Assert.True(effect == null);
            GameHost.Run(0.5f);
            Assert.Contains("plays Greet_01, Idle_01", output.ToString());

            RunUntil("InGame", 3);
            Assert.Equal("In_bgm_01.wav", Game.MusicPlayer.current_music);
            Assert.Contains("Config/Cinematic/m1101101_00.json ends", output.ToString());
        }

        [Fact]
        public void ACinematicLeftMidwayWaitsAndResumesWhereItWas()
        {
            NewGameInPlay();
            Game.FSM.SendEvent("CINEMATIC", new CinematicEventArgs { CinematicId = "test_01" });
            // The 1.4 seconds of fade and preload have passed, so the first clip, test_cast, is
            // already logged.
            GameHost.Run(1.5f);
            Assert.Equal("InCinematic", GameHost.State);
            Assert.Contains("plays test_cast", output.ToString());

            // A UI event in the middle of the clip moves the machine to UIOpen, and a later
            // CINEMATIC with no arguments picks the same cinematic up again.
            Game.FSM.SendEvent("UI");
            GameHost.Run(3);
            Assert.Equal("UIOpen", GameHost.State);

            // After the fade, the rest of the first clip's time, then the second clip.
            Game.FSM.SendEvent("CINEMATIC");
            GameHost.Run(0.9f);
            Assert.Equal("InCinematic", GameHost.State);
            // 0.9 seconds after the resume the second clip has not started; 0.5 seconds more and
            // it has.
            Assert.DoesNotContain("plays Bow_01", output.ToString());
            GameHost.Run(0.5f);
            Assert.Contains("plays Bow_01", output.ToString());
            RunUntil("InGame", 2);

            // Back with nothing left to resume, it logs and leaves.
            Game.FSM.SendEvent("CINEMATIC");
            RunUntil("InGame", 1);
            Assert.Contains("沒有演出資料", output.ToString());
        }

        [Fact]
        public void AnEmptyIdLogsAndLeavesAndMissingFilesAndEffectsAreLogged()
        {
            NewGameInPlay();
            // An empty id, a missing schedule file and an unreadable effect each end in a logged
            // message with no exception; the first two return the machine to InGame.
            Game.FSM.SendEvent("CINEMATIC", new CinematicEventArgs { CinematicId = "" });
            RunUntil("InGame", 1);
            Assert.Contains("沒有演出編號", output.ToString());

            Game.FSM.SendEvent("CINEMATIC", new CinematicEventArgs { CinematicId = "none" });
            RunUntil("InGame", 2);
            Assert.Contains("找不到排程檔: Config/Cinematic/none.json", output.ToString());

            Game.FSM.SendEvent("CINEMATIC", new CinematicEventArgs { CinematicId = "test_01" });
            GameHost.Run(2);
            Assert.Contains("動作特效檔無法讀取 : Effects/fx_missing.prefab", output.ToString());
            Assert.Contains("找不到特效檔，路徑 = fx_missing", output.ToString());
        }

        [Fact]
        public void RunCinematicActionStartsTheCinematicAndRefusesAnEmptyId()
        {
            NewGameInPlay();
            // With no cinematicId the action returns Error and the state stays InGame.
            Assert.Equal(Fenratro.Flow.Status.Error, new Fenratro.Flow.RunCinematicAction().GetValue());
            Assert.Equal("InGame", GameHost.State);

            Assert.Equal(Fenratro.Flow.Status.Success, new Fenratro.Flow.RunCinematicAction { cinematicId = "test_01" }.GetValue());
            Assert.Equal("InCinematic", GameHost.State);
            // The id reaches the machine as CinematicEventArgs held in Game.FSM.eventArgs.
            Assert.Equal("test_01", Assert.IsType<CinematicEventArgs>(Game.FSM.eventArgs).CinematicId);
        }
    }
}
