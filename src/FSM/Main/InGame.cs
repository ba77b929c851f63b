/*
 * Sets up free play on the map as a main state. OnEnable plays the map's music, opens the resident
 * UI, resumes the player and culling, and points the audio listener at the player model. It then
 * decides through CheckNurturance whether this map and stage show the nurturance UI, which can
 * trigger an autosave and sends UINURTURANCE. OnDisable pauses the player and culling that
 * OnEnable resumed.
 */
using Artemis;
using Fenratro.Components;
using Fenratro.Data;
using Fenratro.Features;
using Fenratro.UI;
using Fenratro.Utility;
using BehaviourMachine;
using UnityEngine;
using Fenratro.Manager;

namespace Fenratro.FSM.Main
{
    public class InGame : MainState
    {
        protected override void OnEnable()
        {
            string id = GameData.MapId;
            var map = Game.Data.Get<Data.Map>(id);
            Game.MusicPlayer.ChangeMusic(map.Music,1,1);
            #region UI 開啟
            OpenResidentUI();
            #endregion
            SortOutNpcAndEventCube();
            PlayerResume();
            CullingResume();
            CheckNurturance(id);

            // GameListener is the listener object that LoadingAudioListener creates. Targeting it
            // at the player model makes audio follow the player; the step is skipped when the
            // listener or the player entity is missing.
            if (Game.GameListener != null)
            {
                Entity player = Game.EntityManager.GetPlayerEntity();
                if(player != null)
                {
                    GameObject model = player.GetComponent<ObjectComponent>().Model;
                    Game.GameListener.target = model.transform;
                }
            }

            BlackScreenFadeIn();
        }

        /// <summary>
        /// The nurturance branch needs a map id containing S0202 together with the Free time stage.
        /// In that branch the player model is hidden and the nurturance UI is opened or reshown.
        /// Otherwise the UI is hidden and the model shown again. Both branches dereference
        /// GetPlayerEntity() directly, so a player entity must already exist.
        /// </summary>
        void CheckNurturance(string mapid)
        {
            if (mapid.Contains("S0202") && GameData.Round.CurrentStage == TimeStage.Free)
            {
                GameObject model = Game.EntityManager.GetPlayerEntity().GetBaseComponent<ObjectComponent>().Model;
                if (model != null)
                    model.SetActive(false);

                if (uiNurturance == null)
                {
                    uiNurturance = Game.UI.Open<UINurturance>();
                }
                else
                {
                    uiNurturance.Show();
                }

                // Coming back from the state named UIOpen passes false to ResetNurturanceOrder.
                // Any other previous state passes true.
                if (fsm.lastEnabledState.stateName == "UIOpen")
                {
                    uiNurturance.ResetNurturanceOrder(false);
                }
                else
                {
                    uiNurturance.ResetNurturanceOrder(true);
                }

                uiNurturance.ResetCameraMode();
                uiNurturance.TransitionIn();

                // The autosave needs three things: it is daytime, the previous state was not
                // UIOpen, and TotalTime has passed the value stored at the last autosave.
                // Returning from a UI screen therefore never autosaves.
                if (Game.GameData.Round.CurrentTime == (int)TimeType.Day)
                {
                    if (fsm.lastEnabledState.stateName != "UIOpen")
                    {
                        if (Game.GameData.Round.TotalTime > Game.GameData.AutoSaveTotalTime)
                            AutoSave();
                    }
                }
                // This event fires in every nurturance-branch entry, after the UI has been
                // prepared.
                Game.FSM.SendEvent("UINURTURANCE");
            }
            else
            {
                if (uiNurturance != null)
                    uiNurturance.Hide();
                GameObject model = Game.EntityManager.GetPlayerEntity().GetBaseComponent<ObjectComponent>().Model;
                if (model != null)
                    model.SetActive(true);
            }
        }

        /// <summary>
        /// Picks a slot by scanning the headers in order. The first slot without data wins at once.
        /// Otherwise the slot after the newest save is used, wrapping past 19 back to 0. Example:
        /// if the newest save is in slot 4 the index is 5, and if it is in slot 19 the index is 0.
        /// </summary>
        void AutoSave()
        {
            var headers = Game.Platform.ListSaveHeaderFile(GameSaveType.Auto);

            string format = "PathOfWuxia_{0:00}.{1}";
            int index = -1;
            // This starts at 100 ticks, so any real SaveTime compares as later and the first
            // filled header always sets a candidate.
            System.DateTime time = new System.DateTime(100);
            for (int i = 0; i < headers.Count; i++)
            {
                PathOfWuxiaSaveHeader header = headers[i];
                if(!header.HasData)
                {
                    index = i;
                    break;
                }

                if (System.DateTime.Compare(header.SaveTime, time) > 0)
                {
                    index = i + 1 > 19 ? 0 : i + 1;
                    time = header.SaveTime;
                }
            }
            // The index is padded to two digits, so index 5 gives a name ending in _05 with the
            // extension autosave.
            string filename = string.Format(format, index, "autosave");
            // Storing the current total time before saving means CheckNurturance won't autosave
            // again until more time has passed.
            Game.GameData.AutoSaveTotalTime = Game.GameData.Round.TotalTime;
            Game.SaveAsync(filename);
        }

        protected override void OnDisable()
        {
            PlayerPause();
            CullingPause();
        }

        /// <summary>
        /// This is Unity's gizmo callback; it draws the culler's debug view, and the
        /// null-conditional skips drawing when no culler exists.
        /// </summary>
        private void OnDrawGizmos()
        {
            Game.Culler?.Draw();
        }
    }
}
