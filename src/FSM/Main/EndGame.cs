/*
 * Plays the game's endings and then leaves the state. On enable it hides all UI, opens the cached
 * ending UI or shows it again, and hands it each ending together with its music. It then starts
 * the first ending. When the UI reports it has finished, the state either reboots to the main map
 * through FINISHED, or sends CINEMATIC with the cinematic id it kept from the event args.
 * Disabling stops the music player, but only once an ending UI exists.
 */
using BehaviourMachine;
using DG.Tweening;
using Fenratro.Controller;
using Fenratro.Components;
using Fenratro.Creator;
using Fenratro.Data;
using Fenratro.Features;
using Fenratro.FSM.NPC;
using Fenratro.FSM.StateMachines;
using Fenratro.Resource;
using Fenratro.UI;
using Fenratro.Utility;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fenratro.FSM.Main
{
    public class EndGame : MainState
    {
        private string cinematicId = string.Empty;

        protected override void OnEnable()
        {
            UI.HideAll();
            if (ui_ending == null)
                ui_ending = UI.Open<UIEnding>();
            else
                ui_ending.Show();

            // The args must be EndGameEventArgs. Musics is read with the same index as Endings, so
            // it needs at least as many entries.
            var args = fsm.eventArgs as EndGameEventArgs;
            cinematicId = args.CinematicId;
            for (int i = 0; i < args.Endings.Count; i++)
            {
                ui_ending.AddEnding(args.Endings[i], args.Musics[i]);
            }

            // The finish callback is set before NextEnding starts playback, so it is in place
            // before any ending ends.
            ui_ending.Finish = OnFinish;
            ui_ending.NextEnding();
        }

        protected override void OnDisable()
        {
            if (ui_ending == null) return;
            Game.MusicPlayer.Stop();
        }

        private void OnFinish()
        {
            // An empty cinematic id means return to the menu. IsReturnMain makes Loading queue a
            // random backdrop scene instead of a normal map load.
            if (cinematicId.IsNullOrEmpty())
            {
                LoadingEventArgs args = new LoadingEventArgs
                {
                    IsReturnMain = true
                };

                Game.ReBoot();
                GameData.SetMap("Main");

                SendEvent("FINISHED", args);
            }
            else
            {
                var eventArgs = new CinematicEventArgs
                {
                    CinematicId = cinematicId
                };
                SendEvent("CINEMATIC", eventArgs);
            }
        }
    }
}
