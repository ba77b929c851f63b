/*
 * Drives a load between main-flow states. Steps are queued as LoadingItems from the
 * LoadingEventArgs and run in order, then the state waits for the world creator to report
 * completion. On enable it either queues a random menu backdrop scene, or advances time and time
 * stage before queuing audio, scene, music, player, NPC, event-cube and lighting steps. Creator
 * updates drive the progress bar. Afterwards it sets lighting and camera, or places the player for
 * the menu. Finally it sends the event chosen from the previous state's name, or CINEMATIC when a
 * cinematic id is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BehaviourMachine;
using Fenratro.Controller;
using Fenratro.Creator;
using Fenratro.Data;
using Fenratro.Features;
using Fenratro.FSM.StateMachines;
using Fenratro.Manager;
using Fenratro.Resource;
using Fenratro.UI;
using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.FSM.Main
{
    public class Loading : MainState
    {
        /// <summary>
        /// Filled by SetReturnMain or SetLoading, then drained once by StartLoading.
        /// </summary>
        private Queue<LoadingItem> loadQueue = new Queue<LoadingItem>();

        /// <summary>
        /// Taken from the args, but BeginHandler and ForceHandler can replace it while the time
        /// stage changes.
        /// </summary>
        private string cinematicId = null;
        private LoadingEventArgs args = null;

        private float start = 0;
        private float end = 0;

        /// <summary>
        /// Progress shown on the loading bar. StartLoading resets the maximum to the creator's
        /// pending count.
        /// </summary>
        private int max_load_count = 0;
        private int cur_load_count = 0;
        /// <summary>
        /// The scene used for lighting. SetLoading sets it to the current map's scene, or to the
        /// next map's scene when the map changes.
        /// </summary>
        private string currentScene = null;

        /// <summary>
        /// A new source is made for each load. Completed finishes it, which lets StartLoading
        /// continue past its await.
        /// </summary>
        private TaskCompletionSource<bool> token;

        protected override void OnEnable()
        {
            args = fsm.eventArgs as LoadingEventArgs;
            // An empty id is stored as null, so the final branch sends a normal event instead of
            // CINEMATIC.
            if (!args.CinematicId.IsNullOrEmpty())
                cinematicId = args.CinematicId;
            else
                cinematicId = null;

            loadQueue.Clear();
            // The return-main path does not open the loading UI here. StartLoading then uses
            // whatever UILoading the shared static field already holds.
            if (args.IsReturnMain)
            {
                SetReturnMain();
            }
            else
            {
                // Time and stage changes run before SetLoading because they set MapId, LoadType
                // and IsLoadNpcAndEventCube, which SetLoading reads.
                ChangeByTime();
                ChangeByTimeStage();
                SetUILoading();
                SetLoading();
            }
            HideResidentUI();
            // Passing false pauses every NPC state machine and deactivates any active NPC model.
            NpcPause(false);
            start = Time.realtimeSinceStartup;
            StartLoading();
        }

        private void SetUILoading()
        {
            // When IsShowLoading is false nothing is opened, but the progress counters are still
            // reset.
            if (args.IsShowLoading)
            {
                loading = UI.Open<UILoading>();
                if (!args.IsNurturance) // 不是育成才改
                {
                    loading.SetPlayType(UILoading.LoadingType.ChangeScene);
                    loading.ReSetValue();
                }
                else
                {
                    // ChangeByTime has already advanced the time, so a current time of Day plays
                    // the night-to-day animation.
                    if (GameData.Round.CurrentTime == (int)TimeType.Day)
                        loading.SetPlayType(UILoading.LoadingType.NightToDay);
                    else
                        loading.SetPlayType(UILoading.LoadingType.DayToNight);
                }
            }
            max_load_count = 0;
            cur_load_count = 0;
        }

        /// <summary>
        /// Each queued item's StartLoading is called in queue order before anything is awaited. The
        /// method then subscribes to the creator's events and awaits the token, and unsubscribes
        /// once it completes.
        /// </summary>
        private async void StartLoading()
        {
            end = Time.realtimeSinceStartup;
            var t = DateTime.Now;

            while (loadQueue.Count > 0)
            {
                var item = loadQueue.Dequeue();
                item.StartLoading();
            }

            // The bar's maximum is the creator's pending count at this point. For example, 40
            // pending items give 0/40, and Updated(5) then shows 5/40.
            max_load_count = Game.WorldCreator.Count;
            cur_load_count = 0;
            loading.SetValue(cur_load_count, max_load_count);

            Logger.LogError("Loading = " + (DateTime.Now - t).TotalMilliseconds);
            Logger.LogError("Count = " + Game.WorldCreator.Count);
            t = DateTime.Now;

            token = new TaskCompletionSource<bool>();
            Game.WorldCreator.Completed += Completed;
            Game.WorldCreator.Updated += Updated;
            await token.Task;
            Game.WorldCreator.Completed -= Completed;
            Game.WorldCreator.Updated -= Updated;

            Logger.LogError("Loading = " + (DateTime.Now - t).TotalMilliseconds);
            // For the menu, the player model is moved 500 units down in local space and turned to
            // PlayerForward.
            if (args.IsReturnMain)
            {
                var player = EntityManager.GetPlayerEntity();
                if (player != null)
                {
                    var model = player.GetComponent<ObjectComponent>().Model;
                    if (model != null)
                    {
                        model.transform.localPosition = Vector3.down * 500;
                        model.transform.forward = args.PlayerForward;
                    }
                }
            }
            else
            {
                // Lighting and main camera are applied only after the creator has finished, using
                // the scene SetLoading left in currentScene.
                var le = new LoadingEnvironment(0f, currentScene); // 設置光線
                le.StartLoading();

                var lmc = new LoadingMainCamera(0);
                lmc.isWriteCamera = args.IsWriteCamera;
                lmc.StartLoading();
            }

            end = Time.realtimeSinceStartup;
            Debug.Log("Load Time : " + (end - start));

            // The next event depends on the previous state. InBattle sends BATTLE, EndGame or
            // MenuEndGame send MAINMENU, and any unlisted state sends FINISHED.
            if (cinematicId.IsNullOrEmpty())
            {
                string eventName = "FINISHED";
                switch (fsm.lastEnabledState.stateName)
                {
                    case "InCinematic": eventName = "CINEMATIC"; break;
                    case "InBattle": eventName = "BATTLE"; break;
                    case "InNurturance": eventName = "NURTURANCE"; break;
                    case "EndGame": eventName = "MAINMENU"; break;
                    case "MenuEndGame": eventName = "MAINMENU"; break;
                }
                SendEvent(eventName, null);
            }
            else
            {
                // When the previous state was InNurturance and its static cinematic exists but is
                // incomplete, the reward is added and the cinematic cleared before CINEMATIC is
                // sent.
                switch (fsm.lastEnabledState.stateName)
                {
                    case "InNurturance": // 非第1次進入，且非第一天後才獎勵
                        if (InNurturance.cinematic != null && !InNurturance.cinematic.IsComplete())
                        { // 需尚未看完過影片
                            var uiNurturance = UI.Get<UINurturance>();
                            uiNurturance.AddNurturanceReward();
                            InNurturance.cinematic = null;
                        }
                        break;
                }

                var eventArgs = new CinematicEventArgs
                {
                    CinematicId = cinematicId
                };
                SendEvent("CINEMATIC", eventArgs);
            }
        }

        /// <summary>
        /// TaskCompletionSource.SetResult can complete a task only once, so this relies on being
        /// unsubscribed after the await.
        /// </summary>
        private void Completed() => token.SetResult(true);

        /// <summary>
        /// count is the number of creator items finished since the last update; it is added to the
        /// running total.
        /// </summary>
        private void Updated(int count)
        {
            // For example, a running total of 10 with a maximum of 40 and count 3 shows 13/40.
            cur_load_count += count;
            loading.SetValue(cur_load_count, max_load_count);
        }

        private void OnGUI()
        {
            // While the creator has a current item, its text is drawn with immediate-mode GUI on
            // every GUI pass.
            if (Game.WorldCreator.Current == null) return;
            GUILayout.Label(Game.WorldCreator.Current.ToString());
        }

        /// <summary>
        /// This scene is the only step queued on the return-main path. The scene list matches the
        /// one in InitGame.
        /// </summary>
        private void SetReturnMain() // 設置回到主選單時的讀取場景
        {
            var randomScenes = new string[] { "M01_01","M01_02","M01_03","M01_04","M01_05","M01_06","M01_07","M01_08","M02_01","M02_03","M03_02","M03_04","M03_06","M03_07","M06_01","M08_01","M14_01", };
            int startRandomScene = UnityEngine.Random.Range(0, randomScenes.Length);
            var ls = new LoadingScene(0f, randomScenes[startRandomScene]);
            loadQueue.Enqueue(ls);
        }

        protected override void OnDisable()
        {
            // Null-conditional because no loading UI may ever have been opened.
            loading?.SetPlayTypeAsync(UILoading.LoadingType.Normal);
        }

        /// <summary>
        /// While items remain, this adds one to the progress. Once the queue is empty, it logs the
        /// load time and sends the same end events as StartLoading.
        /// </summary>
        private void StartNextLoading()
        {
            if (loadQueue.Count > 0)
            {
                cur_load_count++;
                loading.SetValue(cur_load_count, max_load_count);
            }
            else
            {
                end = Time.realtimeSinceStartup;
                Debug.Log("Load Time : " + (end - start));

                if (cinematicId.IsNullOrEmpty())
                {
                    string eventName = "FINISHED";
                    switch (fsm.lastEnabledState.stateName)
                    {
                        case "InCinematic": eventName = "CINEMATIC"; break;
                        case "InBattle": eventName = "BATTLE"; break;
                        case "InNurturance": eventName = "NURTURANCE"; break;
                        case "EndGame": eventName = "MAINMENU"; break;
                        case "MenuEndGame": eventName = "MAINMENU"; break;
                    }
                    SendEvent(eventName, null);
                }
                else
                {
                    switch (fsm.lastEnabledState.stateName)
                    {
                        case "InNurturance": // 非第1次進入，且非第一天後才獎勵
                            if (InNurturance.cinematic != null && !InNurturance.cinematic.IsComplete())
                            { // 需尚未看完過影片
                                var uiNurturance = UI.Get<UINurturance>();
                                uiNurturance.AddNurturanceReward();
                                InNurturance.cinematic = null;
                            }
                            break;
                    }

                    var eventArgs = new CinematicEventArgs
                    {
                        CinematicId = cinematicId
                    };
                    SendEvent("CINEMATIC", eventArgs);
                }
            }
        }

        /// <summary>
        /// Queues lighting for the current map's scene, the main camera step and a one-second
        /// creator wait. The map id falls back to GameConfig.DefaultMapId when empty.
        /// </summary>
        private void SetTransitionsLoading()
        {
            string currentMapId = GameData.MapId.IsNullOrEmpty() ? GameConfig.DefaultMapId : GameData.MapId;

            var map = GetMap(currentMapId);
            var scenePath = map == null ? string.Empty : $"{map.Scenes}_{map.Place}";
            LoadingEnvironment le = new LoadingEnvironment(0f, scenePath);
            loadQueue.Enqueue(le);

            var lmc = new LoadingMainCamera(0);
            lmc.isWriteCamera = args.IsWriteCamera;
            loadQueue.Enqueue(lmc);

            var lwc = new LoadingWaitForCreator(1f);
            // The wait step gets the previous map's scene name only when the map changed and the
            // previous map was not "Main".
            if (GameData.PreMapId != GameData.MapId &&
                GameData.PreMapId != "Main")
            {
                var preMap = GetMap(GameData.PreMapId);
                if (preMap != null)
                    lwc.sceneName = $"{preMap.Scenes}_{preMap.Place}";
            }

            loadQueue.Enqueue(lwc);
        }

        private void SetLoading()
        {
            // The audio listener step is always queued first.
            var audioListener = new LoadingAudioListener(0f);
            loadQueue.Enqueue(audioListener);

            // currentScene is stored in a field for the lighting step that StartLoading runs after
            // the wait; a map change sets it to the next map's scene.
            string currentMapId = GameData.MapId.IsNullOrEmpty() ? GameConfig.DefaultMapId : GameData.MapId;

            Map currentMap = GetMap(currentMapId);
            currentScene = currentMap == null ? string.Empty : $"{currentMap.Scenes}_{currentMap.Place}";

            if (args.LoadType != LoadType.UnChange)
            {
                Map nextMap = null;
                Vector3 playerPosition = args.PlayerPosition;
                Vector3 playerForward = args.PlayerForward;

                // Default moves the player to the map's default position and rotation, turned into
                // a forward vector. For example, a DefaultRotation of (0,90,0) gives forward
                // (1,0,0). Custom keeps the position and forward from the args.
                switch (args.LoadType)
                {
                    case LoadType.Default:
                        nextMap = GetMap(args.MapId);
                        if (nextMap != null)
                        {
                            playerPosition = nextMap.DefaultPosition;
                            playerForward = (Quaternion.Euler(nextMap.DefaultRotation) * Vector3.forward).normalized;
                        }
                        break;
                    case LoadType.Custom:
                        nextMap = GetMap(args.MapId);
                        break;
                }

                // Clearing the current id and scene makes any next map count as a change, so its
                // scene is queued even when it is the same map.
                if (args.IsForceLoadMap)
                {
                    currentMapId = string.Empty;
                    currentScene = string.Empty;
                }

                if (nextMap != null)
                {
                    // Only a map change queues a scene. Two maps that share one "Scenes_Place"
                    // skip the scene load, but still record the new map and force an NPC and
                    // event-cube rebuild.
                    if (nextMap.Id != currentMapId)
                    {
                        string nextScene = $"{nextMap.Scenes}_{nextMap.Place}";
                        if (nextScene != currentScene)
                        {
                            LoadingScene item = new LoadingScene(0f, nextScene);
                            loadQueue.Enqueue(item);
                        }
                        currentScene = nextScene;

                        args.IsLoadNpcAndEventCube = true;
                        Game.GameData.SetMap(nextMap.Id);
                    }

                    if (nextMap != null)
                    {
                        string musicId = nextMap.Music;
                        // A pending GameData.MusicName overrides the map's music once and is then
                        // cleared.
                        if (!Game.GameData.MusicName.IsNullOrEmpty())
                        {
                            musicId = Game.GameData.MusicName;
                            Game.GameData.MusicName = string.Empty;
                        }

                        var lm = new LoadingMusic(0f, musicId, $"{nextMap.Scenes}_{nextMap.Place}");
                        loadQueue.Enqueue(lm);
                    }
                }

                // The player step is queued for every load type except UnChange.
                var lp = new LoadingPlayer(0f, playerPosition, playerForward);
                loadQueue.Enqueue(lp);
            }

            if (args.IsLoadNpcAndEventCube)
            {
                // Old NPCs are dismantled before LoadingNpc is queued: schedulers are stopped, the
                // state machine and model objects go back to the pool, and the entities are
                // deleted.
                if (GameConfig.IsLoadNpc)
                {
                    var ns = EntityManager.GetEntities(EntityType.NPC);
                    foreach (var n in ns)
                    {
                        var schedulers = n.GetComponents<SchedulerComponent>();
                        foreach (var scheduler in schedulers)
                            scheduler.Stop();

                        var sm = n.GetComponent<NPCStateMachine>();
                        if (sm != null)
                            WorldPool.ReturnObjectToPool(sm.gameObject);

                        var npc = n.GetComponent<NpcComponent>();
                        if (npc != null)
                            WorldPool.ReturnObjectToPool(npc.Model);
                    }
                    EntityManager.DeleteEntities(EntityType.NPC);

                    var ln = new LoadingNpc(0);
                    loadQueue.Enqueue(ln);
                }

                // Every event-cube model goes back to the pool and the entities are deleted before
                // LoadingEventCube is queued. GetComponent is used here without a null check.
                if (GameConfig.IsLoadEventCube)
                {
                    var ecs = EntityManager.GetEntities(EntityType.EVENTCUBE);
                    foreach (var ec in ecs)
                    {
                        var c = ec.GetComponent<EventCubeComponent>();
                        WorldPool.ReturnObjectToPool(c.Model);
                    }
                    EntityManager.DeleteEntities(EntityType.EVENTCUBE);

                    var lec = new LoadingEventCube(0);
                    loadQueue.Enqueue(lec);
                }
            }

            // Lighting is queued last, after any scene change has updated currentScene.
            LoadingEnvironment le = new LoadingEnvironment(0f, currentScene); // 設置光線
            loadQueue.Enqueue(le);
            var lwc = new LoadingWaitForCreator(1f);
            if (GameData.PreMapId != GameData.MapId &&
                GameData.PreMapId != "Main")
            {
                var preMap = GetMap(GameData.PreMapId);
                if (preMap != null)
                    lwc.sceneName = $"{preMap.Scenes}_{preMap.Place}";
            }
        }

        private void ChangeByTime()
        {
            // Advancing the time of day also forces NPCs and event cubes to be rebuilt.
            if (args.IsNextTime)
            {
                // 		【V0.5_1需求P7-0165、P7-0166】
                // NPC 初始化位於開始劇情後，需要再建立 NPC 實例

                GameData.Round.NextTime();
                args.IsLoadNpcAndEventCube = true;
            }
        }

        private void ChangeByTimeStage()
        {
            var timeStage = args.TimeStage;
            // Default, or the stage the round is already in, changes nothing. Any other stage
            // forces a rebuild and runs its handler.
            if (timeStage == TimeStage.Default || timeStage == GameData.Round.CurrentStage)
            {
                return;
            }

            args.IsLoadNpcAndEventCube = true;

            switch (timeStage)
            {
                case TimeStage.Begin: BeginHandler() ; break;
                case TimeStage.Force: ForceHandler() ; break;
                case TimeStage.Free: FreeHandler() ; break;
                case TimeStage.End: EndHandler() ; break;
            }
        }

        /// <summary>
        /// Starts a new day round, then reads that round's item. Without a begin map or cinematic
        /// it falls through to ForceHandler. For example, an empty BeginMapId and BeginCinematicId
        /// with ForceMapId "X" end in the Force stage loading map X.
        /// </summary>
        private void BeginHandler()
        {
            GameData.Round.NextRound(TimeType.Day);
            if (GameData.Round.Item != null && 
                (!GameData.Round.Item.BeginMapId.IsNullOrEmpty() ||
                !GameData.Round.Item.BeginCinematicId.IsNullOrEmpty()))
            {
                args.MapId = GameData.Round.Item.BeginMapId;

                // An empty BeginMapId still passes this null check. GetMap then returns null, so
                // no scene is queued, but the player step still runs.
                if (args.MapId != null)
                    args.LoadType = LoadType.Default;

                cinematicId = GameData.Round.Item.BeginCinematicId;

                args.IsShowLoading = true;
                GameData.Round.SetStage(TimeStage.Begin);
            }
            else
            {
                ForceHandler();
            }
        }

        private void ForceHandler()
        {
            // Without a ForceMapId the stage becomes Free. With one, the forced map is loaded at
            // its default spawn and the force cinematic id is taken.
            if (GameData.Round.Item != null && !GameData.Round.Item.ForceMapId.IsNullOrEmpty())
            {
                args.MapId = GameData.Round.Item.ForceMapId;
                args.LoadType = LoadType.Default;
                cinematicId = GameData.Round.Item.ForceCinematicId;
                GameData.Round.SetStage(TimeStage.Force);
            }
            else
            {
                FreeHandler();
            }
        }

        private void FreeHandler()
        {
            GameData.Round.SetStage(TimeStage.Free);
        }

        /// <summary>
        /// The End stage always sends the player to the player-room map at its default spawn.
        /// </summary>
        private void EndHandler()
        {
            args.MapId = GameConfig.PlayerRoomMapId;
            args.LoadType = LoadType.Default;
            GameData.Round.SetStage(TimeStage.End);
        }

        /// <summary>
        /// Null or empty ids return null without asking the data provider.
        /// </summary>
        private Map GetMap(string mapId) => string.IsNullOrEmpty(mapId) ? null : Data.Get<Map>(mapId);
    }
}
