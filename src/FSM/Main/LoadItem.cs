/*
 * Defines the steps of map loading. Each LoadingItem subclass carries a weight and does one setup
 * job in StartLoading: queuing the scene, switching audio, placing the player, spawning NPCs and
 * event cubes, applying the environment, and setting up the camera and the audio listener. Most
 * steps read and write the shared Game singletons: EntityManager, WorldCreator, MainCamera,
 * GameListener and GameData. NPC and event cube steps create entities only when their data's
 * CreateCondition is null or evaluates to true.
 */
using Fenratro.Components;
using Fenratro.Data;
using Fenratro.Manager;
using Fenratro.UI;
using Fenratro.Utility;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Fenratro;

namespace Fenratro.FSM.Main
{
    public abstract class LoadingItem
    {
        /// <summary>
        /// This is a completion callback on the base class; none of the StartLoading bodies in
        /// these step classes invoke it.
        /// </summary>
        public System.Action OnLoadingFinish; 

        /// <summary>
        /// The step's share of the loading work. The only constructor overwrites the 0.1 default
        /// with its argument.
        /// </summary>
        public float weights { get; set; } = 0.1f;//世界建立所佔比重

        public LoadingItem(float weights)
        {
            this.weights = weights;
        }

        public abstract void StartLoading();
    }

    class LoadingScene : LoadingItem
    {
        string sceneName;
        AsyncOperation op = null;

        public LoadingScene(float weights, string sceneName) : base(weights)
        {
            this.sceneName = sceneName;
        }

        public override void StartLoading()
        {
            // An empty or null scene name makes this step do nothing.
            if(string.IsNullOrEmpty(sceneName))
                return;

            Game.WorldCreator.AddCreator(new Creator.SceneCreateInfo(sceneName));
        }
    }

    class LoadingMusic : LoadingItem
    {
        string music;
        string mapname;

        public LoadingMusic(float weights, string music,string mapname) : base(weights)
        {
            this.music = music;
            this.mapname = mapname;
        }

        public override void StartLoading()
        {
            // The audio snapshot is chosen by map name before the music changes, so the new track
            // starts under the map's mix.
            Game.MusicPlayer.ChangeAudioSnapshots(mapname);
            Game.MusicPlayer.ChangeMusic(music, 2);
        }
    }

    class LoadingPlayer : LoadingItem
    {
        Vector3 playerPosition;
        Vector3 playerForward;
        public LoadingPlayer(float weights, Vector3 playerPosition, Vector3 playerForward) : base(weights)
        {
            this.playerPosition = playerPosition;
            this.playerForward = playerForward;
        }

        /// <summary>
        /// With no player entity, one is created at the given pose. An existing player whose model
        /// name doesn't contain the configured exterior model is deleted, its model is returned to
        /// the pool, and a new player is created. A matching model is reused, and a PlayerWaitInfo
        /// creator moves it to the given pose.
        /// </summary>
        public override void StartLoading()
        {

            var player = Game.EntityManager.GetPlayerEntity();
            if (player == null)
            {
                Game.EntityManager.CreatePlayerEntity(playerPosition ,playerForward);
            }
            else
            {
                GameObject model = player.GetComponent<Features.ObjectComponent>().Model;
                string playerPrefab = Game.GameData.Exterior[GameConfig.Player].Model;
                if (!model.name.Contains(playerPrefab))
                {
                    Game.EntityManager.DeleteEntity(player);
                    Game.WorldPool.ReturnObjectToPool(model);

                    Game.EntityManager.CreatePlayerEntity(playerPosition, playerForward);
                }
                else
                {
                    Game.WorldCreator.AddCreator(new Creator.PlayerWaitInfo(model.transform, playerPosition, playerForward));
                }
                
            }
        }
    }

    class LoadingNpc : LoadingItem
    {
        int index = 0;
        public LoadingNpc(float weights) : base(weights)
        {
        }

        /// <summary>
        /// For each NPC, the behaviour ids are tried in order and one entity is created with the
        /// first behaviour that exists and passes its condition. Example: with ids [a, b], where
        /// a's condition is false and b has no condition, the NPC is created with b. NPCs with no
        /// passing behaviour are not created.
        /// </summary>
        public override void StartLoading()
        {
            List<Npc> list = Game.Data.Get<Npc>().Values.ToList();
            for (index = 0; index < list.Count; index++)
            {
                Npc n = list[index];
                if (n.BehaviourId == null)
                    continue;

                for (int i = 0; i < n.BehaviourId.Count; i++)
                {
                    string id = n.BehaviourId[i];
                    var behaviour = Game.GameData.Behaviour[id];
                    if (behaviour == null)
                        continue;
                    
                    bool canShowByCondition = (behaviour.CreateCondition == null || behaviour.CreateCondition.GetValue<bool>());
                    if(canShowByCondition)
                    {
                        Game.EntityManager.CreateEntity(Features.EntityType.NPC, n.Id, n , id);
                        // The break limits each NPC to a single entity even when several
                        // behaviours qualify.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 加載事件方塊
    /// </summary>
    class LoadingEventCube : LoadingItem
    {
        int index = 0;
        public LoadingEventCube(float weights) : base(weights)
        {
        }

        /// <summary>
        /// Every event cube in the data table whose condition is null or true becomes an entity;
        /// the others are skipped.
        /// </summary>
        public override void StartLoading()
        {
            List<EventCube> list = Game.Data.Get<EventCube>().Values.ToList();
            for (index = 0; index < list.Count; index++)
            {
                EventCube e = list[index];
                bool canShowByCondition = (e.CreateCondition == null || e.CreateCondition.GetValue<bool>());
                if (canShowByCondition)
                {
                    Game.EntityManager.CreateEntity(Features.EntityType.EVENTCUBE, e.Id, e);
                }
            }
        }
    }

    class LoadingEnvironment : LoadingItem
    {
        string sceneName;
        public LoadingEnvironment(float weights, string sceneName) : base(weights)
        {
            this.sceneName = sceneName;
        }

        /// <summary>
        /// Applies the round's current time and weather, cast to TimeType and WeatherType, to every
        /// GameEnvironmentSetting in the loaded scenes. It only logs an error when none is found.
        /// </summary>
        public override void StartLoading()
        {
            RoundManager r = Game.GameData.Round;

            GameEnvironmentSetting[] gameEnvironmentSettings = Object.FindObjectsOfType<GameEnvironmentSetting>();
            if (gameEnvironmentSettings.Length == 0)
                Logger.Log("環境設定沒找到", Logger.LogLevel.ERROR);

            for (int i = 0; i < gameEnvironmentSettings.Length; i++)
            {
                GameEnvironmentSetting g = gameEnvironmentSettings[i];
                TimeType timeType = (TimeType)r.CurrentTime;
                WeatherType weatherType = (WeatherType)r.CurrentWeather;
                g.SetEnvironment(timeType, weatherType);
            }
        }
    }

    class LoadingMainCamera : LoadingItem
    {
        float delay = 0.2f;
        float delayCount = 0.0f;

        public bool isWriteCamera = false;

        public LoadingMainCamera(float weights) : base(weights)
        {
        }

        /// <summary>
        /// Uses the first GameCamera whose own GameObject is active, or instantiates the camera rig
        /// prefab when there is none. It initializes the camera and registers it as both the
        /// culling camera and Game.MainCamera.
        /// </summary>
        public override void StartLoading()
        {
            GameCamera[] gameCameras = Object.FindObjectsOfType<GameCamera>();
            if(gameCameras.Length == 0)
            {
                Logger.Log("攝影機沒找到", Logger.LogLevel.ERROR);
            }

            GameCamera gameCamera = null;
            for (int i = 0; i < gameCameras.Length; i++)
            {
                if (gameCameras[i].gameObject.activeSelf)
                {
                    gameCamera = gameCameras[i];
                    break;
                }
            }

            if (gameCamera == null)
            {
                string path = "Resources/Camera/Camera Rig";
                GameObject asset = Game.Resource.Load<GameObject>(path);
                if (asset == null)
                {
                    Logger.Log(string.Format("找不到路徑: {0} 的prefab", path), Logger.LogLevel.ERROR);
                }
                GameObject cameraObj = asset.Instantiate();
                gameCamera = cameraObj.GetComponent<GameCamera>();
            }

            gameCamera.Initialization();
            Game.Culler.CullingCamera = gameCamera.Camera;
            Game.MainCamera = gameCamera;

            // When isWriteCamera is set, the change time is reset to 0 before the camera info is
            // written into GameData.
            if(isWriteCamera)
            {
                Game.GameData.CameraData.ChangeTime = 0;
                Game.GameData.WriteCameraInfo();
            }

            // The rig's own AudioListener is disabled so that the GameListener object from
            // LoadingAudioListener serves as the listener. InGame points that listener at the
            // player.
            AudioListener audioListener = gameCamera.GetComponentInChildren<AudioListener>();
            if (audioListener != null)
                audioListener.enabled = false;
        }
    }

    class LoadingAudioListener : LoadingItem
    {
        public LoadingAudioListener(float weights) : base(weights)
        {
        }

        /// <summary>
        /// Creates a GameObject named AudioListener carrying a GameListener on first load. Later
        /// loads only re-enable the existing one.
        /// </summary>
        public override void StartLoading()
        {
            if (Game.GameListener == null)
            {
                GameObject gameObject = new GameObject("AudioListener");
                Game.GameListener = gameObject.AddComponentIfNotExist<GameListener>();
            }
            else
            {
                Game.GameListener.enabled = true;
            }
        }
    }

    class LoadingUI : LoadingItem
    {
        float delay = 0.2f;
        float delayCount = 0.0f;

        public LoadingUI(float weights) : base(weights)
        {
        }

        /// <summary>
        /// Does no work; the step only contributes its weight.
        /// </summary>
        public override void StartLoading()
        {
        }
    }

    /// <summary>
    /// 讀取場景用的，讀取場景後會需要有建立等待時間
    /// </summary>
    class LoadingWaitForCreator : LoadingItem
    {
        public string sceneName = string.Empty;

        public LoadingWaitForCreator(float weights) : base(weights)
        {
        }

        /// <summary>
        /// Frees assets that nothing references any more after the scene change.
        /// </summary>
        public override void StartLoading()
        {
            Resources.UnloadUnusedAssets();
        }
    }
}
