/*
 * Runs a cinematic as a main state. OnEnable switches to the map's music, stops the player, hides
 * the nurturance UI, records the camera setup and then fades out to black; Execute runs only after
 * that fade finishes. Execute either resumes the cinematic kept in the field or builds a new one
 * from the event arguments, optionally preloading its effects first. The cinematic's completion
 * callback and every error path call ExitCinematic, which sends CINEMATIC_END. OnDisable pauses an
 * unfinished cinematic so a later entry without arguments can resume it, and it restores the
 * camera state recorded on enable.
 */
using Fenratro.Components;
using Fenratro.Features;
using Fenratro.UI;
using Fenratro.Utility;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fenratro.FSM.Main
{
    public class InCinematic : MainState
    {
        /// <summary>
        /// Survives across enable/disable cycles of this state. It holds a paused, unfinished
        /// cinematic for resuming, and is cleared once the cinematic completes.
        /// </summary>
        SchedulerComponent cinematic = null;

        protected override void OnEnable()
        {
            string id = GameData.MapId;
            var map = Game.Data.Get<Data.Map>(id);
            Game.MusicPlayer.ChangeMusic(map.Music, 2);

            PlayerStopCustom();
            HideNurturance();

            var camera = Game.MainCamera;
            Debug.Log("進演出紀錄 -----------------: " + camera.Mode.ToString());
            RecordCameraInfo();
             CloseAllChangeCameraValue();

            // Execute is passed as the fade's completion callback, so the cinematic starts only
            // after the screen has gone black.
            BlackScreenFadeOut(Execute);
        }

        /// <summary>
        /// Entered with no CinematicEventArgs, it resumes the stored cinematic, or exits if there
        /// is none or it has completed. Entered with arguments, it ends any unfinished cinematic
        /// and starts the requested one.
        /// </summary>
        async void Execute()
        {
            NpcPause(false);
            HideEventCube();
            HideResidentUI();

            // The camera is switched to Custom mode so the cinematic can drive it. OnEnable has
            // already recorded the camera's previous settings.
            if (Game.MainCamera != null)
                Game.MainCamera.Mode = GameCamera.CameraMode.Custom;

            CinematicEventArgs args = fsm.eventArgs as CinematicEventArgs;
            if (args == null)
            {
                //從存檔讀取
                if (cinematic == null || cinematic.IsComplete())
                {
                    Logger.Log("進入演出時出問題, 沒有演出資料", Logger.LogLevel.ERROR);
                    ExitCinematic();
                    return;
                }
                else // 繼續繼續
                {
                    cinematic.Resume();
                }
            }
            else
            {
                //有演出編號
                if (string.IsNullOrEmpty(args.CinematicId))
                {
                    Logger.Log("進入演出時出問題, 沒有演出編號", Logger.LogLevel.ERROR);
                    ExitCinematic();
                    return;
                }

                // A new cinematic replaces an unfinished one, so the old one is ended here rather
                // than left paused in the replaced field.
                if (cinematic != null && !cinematic.IsComplete())
                {
                    //演出做到一半殺掉
                    cinematic.End();
                }

                string path = string.Format(GameConfig.CinematicPath, args.CinematicId);
                Logger.Log("進入演出編號 : " + args.CinematicId);
                cinematic = new CinematicComponent(Game.Updater.Frame);
                // ExitCinematic is the completion callback, so a cinematic that finishes normally
                // leaves this state through the same event as the error paths.
                cinematic.SetScheduler(path, ExitCinematic);

                if (GameConfig.IsPreloadEffect)
                    await PreloadEffect(cinematic);

                cinematic.Execute();
            }
        }

        /// <summary>
        /// Walks every PlayAnimationAction node in the scheduler's graph and every clip on each
        /// node. It looks up each clip's event track and loads and instantiates every effect prefab
        /// named by its effect event nodes. It skips null clip lists, null clips, missing tracks
        /// and empty prefab names. Prefabs that fail to load are logged and skipped.
        /// </summary>
        async System.Threading.Tasks.Task PreloadEffect(SchedulerComponent scheduler)
        {
            //提前讀取特效
            var animationlist = scheduler.graph.List.Where(x => x.Node is Flow.PlayAnimationAction)
                .Select(x => x.Node as Flow.PlayAnimationAction)
                .ToList();

            List<GameObject> effectList = new List<GameObject>();

            for (int i = 0; i < animationlist.Count; i++)
            {
                Flow.PlayAnimationAction action = animationlist[i];
                if (action.animationClipInfos == null)
                    continue;
                for (int j = 0; j < action.animationClipInfos.Count; j++)
                {
                    if (action.animationClipInfos[j] == null)
                        continue;
                    string actionName = action.animationClipInfos[j].ClipName;
                    var eventtrack = Actor.ActorController.GetEventTrackByName(actionName);
                    if (eventtrack == null)
                        continue;
                    var effectNodes = eventtrack.EventList.Where(x => x is Animation.EffectEventNode).Select(x => x as Animation.EffectEventNode);
                    //預先讀取特效
                    foreach (var effectNode in effectNodes)
                    {
                        if (effectNode.prefabName.IsNullOrEmpty())
                            continue;
                        string path = string.Format(GameConfig.EffectPrefabPathFormat, effectNode.prefabName);
                        var prefab = Resource.Load<GameObject>(path);
                        if (prefab == null)
                        {
                            Debug.LogError("動作特效檔無法讀取 : " + path);
                        }
                        else
                        {
                            // The instances are placed at the world origin and kept only in
                            // effectList. They exist just long enough for the assets to be loaded
                            // before the cinematic plays.
                            GameObject effect = prefab.Instantiate();
                            effect.transform.position = Vector3.zero;
                            effectList.Add(effect);
                        }
                    }
                }
            }

            await 1f;
            // Every instance created above is destroyed after the await, so preloading leaves no
            // effect objects behind.
            effectList.ForEach(x => x.Destroy());
            
        }

        /// <summary>
        /// This is both the cinematic's completion callback and the exit used on error paths in
        /// Execute.
        /// </summary>
        public void ExitCinematic()
        {
            SendEvent("CINEMATIC_END");
        }

        /// <summary>
        /// Returning early when no cinematic exists also skips WriteCameraInfo and
        /// OpenAllChangeCameraValue.
        /// </summary>
        protected override void OnDisable()
        {
            if (cinematic == null)
                return;

            // A completed cinematic is dropped so that a later entry without arguments takes the
            // error path. An unfinished one is paused so that such an entry resumes it.
            if (cinematic.IsComplete())
                cinematic = null;
            else
                cinematic.Pause();

            // These calls undo the RecordCameraInfo and CloseAllChangeCameraValue steps made in
            // OnEnable.
            WriteCameraInfo();
            OpenAllChangeCameraValue();
        }
    }

    /// <summary>
    /// Its presence in fsm.eventArgs tells Execute to start a new cinematic with this id. Its
    /// absence means resuming the stored one.
    /// </summary>
    public class CinematicEventArgs : System.EventArgs
    {
        public string CinematicId { get; set; }
    }
}
