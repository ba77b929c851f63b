/*
 * Starts a session. On enable it initialises the actor controller with the resource provider,
 * warms up the character shader variants and disables the game listener. If the opening is
 * skipped, it hands off to LOADING. Otherwise it picks a random scene from a fixed list, records
 * it as the current map and loads it in a coroutine. When the scene-loaded callback fires, it
 * resets the loading screen, finds or creates the game camera and sends FINISHED.
 */
using System.Collections;
using System.Linq;
using BehaviourMachine;
using Fenratro.Components;
using Fenratro.Data;
using Fenratro.Features;
using Fenratro.FSM.StateMachines;
using Fenratro.Resource;
using Fenratro.UI;
using Fenratro.Utility;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fenratro.FSM.Main
{
    public class InitGame : MainState
    {
        const string Main = "Main";
        private AsyncOperation op = null;
        private string[] scene_names = new string[]
        {
           "M01_01","M01_02","M01_03","M01_04","M01_05","M01_06","M01_07","M01_08","M02_01","M02_03","M03_02","M03_04","M03_06","M03_07","M06_01","M08_01","M14_01",
        };
        private string load_scene_name = "";

        protected override void OnEnable()
        {
            Actor.ActorController.Initial(Resource);

            Resource.Load<ShaderVariantCollection>("CharacterShader/CharacterShader.shadervariants").WarmUp(); // 預熱將人物Shader的所有變量
            if (Game.GameListener != null) Game.GameListener.enabled = false;

            if (GameConfig.IsSkipOpening)
                OnSkipOpening();
            else
            {
                // Random.Range with an int upper bound excludes that bound, so the index stays
                // within 0..Length-1.
                int startRandomScene = UnityEngine.Random.Range(0, scene_names.Length); // 開始場景決定
                GameData.SetMap(scene_names[startRandomScene]);

                load_scene_name = GameData.MapId;
                StartCoroutine(StartLoading());
            }
        }

        public IEnumerator StartLoading()
        {
            if (string.IsNullOrEmpty(load_scene_name)) yield break;

            // The handler is attached before the load is requested and removes itself on the first
            // call, so only one scene load ends this state.
            SceneManager.sceneLoaded += SceneManager_sceneLoaded;

            loading = UI.Open<UILoading>();
            loading?.SetPlayType(UILoading.LoadingType.ChangeScene);

            // The scene load is requested half a second after the loading UI is opened.
            yield return new WaitForSeconds(0.5f);

            // Only the asset-bundle path requests a scene load. Otherwise a log line is written
            // and no load is started from here.
            if (!GameConfig.IsResourcesLoadFromAssetBundle)
            {
                Debug.Log("走錯路拉，檢查config 的 IsResourcesLoadFromAssetBundle : " + GameConfig.IsResourcesLoadFromAssetBundle);
            }
            else
            {
                Game.Resource.LoadSceneAsync($"Scenes/{load_scene_name}/{load_scene_name}" + ".unity");

                // The bar is set to 1 of 1 as soon as the load is requested, not as the load
                // progresses.
                loading.SetValue(1, 1);
            }

            yield return null;
        }

        private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
        {
            SceneManager.sceneLoaded -= SceneManager_sceneLoaded;

            loading?.SetPlayTypeAsync(UILoading.LoadingType.Normal);

            LoadingMainCamera();
            SendEvent("FINISHED");
        }

        /// <summary>
        /// Uses the first GameCamera whose own GameObject is active. With none, it instantiates the
        /// Camera Rig prefab. If that prefab cannot be loaded, it logs an error and returns before
        /// the culler and Game.MainCamera are set.
        /// </summary>
        public void LoadingMainCamera()
        {
            GameCamera[] cameras = FindObjectsOfType<GameCamera>();
            GameCamera camera = null;
            for (int i = 0; i < cameras.Length; i++)
            {
                if (cameras[i].gameObject.activeSelf)
                {
                    camera = cameras[i];
                    break;
                }
            }

            if (camera == null)
            {
                string path = "Resources/Camera/Camera Rig";
                GameObject prefab = Game.Resource.Load<GameObject>(path);
                if (prefab == null)
                {
                    Logger.Log($"找不到路徑: {path} 的prefab", Logger.LogLevel.ERROR);
                    return;
                }
                GameObject mainCamera = prefab.Instantiate();
                camera = mainCamera.GetComponent<GameCamera>();
            }
            // The chosen camera is initialised, then becomes both the culling camera and the
            // game's main camera.
            camera.Initialization();
            Game.Culler.CullingCamera = camera.Camera;
            Game.MainCamera = camera;
        }

        /// <summary>
        /// Sends LOADING with IsLoadNpcAndEventCube set, so Loading rebuilds NPCs and event cubes.
        /// All other args keep their defaults: the default map, LoadType.Default and
        /// TimeStage.Begin.
        /// </summary>
        public void OnSkipOpening() // ██使用Skip跳過旁白動畫的設定
        {
            LoadingEventArgs args = new LoadingEventArgs();
            args.IsLoadNpcAndEventCube = true;

            SendEvent("LOADING", args);
        }

        /// <summary>
        /// Finds the map whose "Scenes_Place" equals the active scene name. For example, Scenes
        /// "M01" and Place "01" match scene "M01_01". Returns the first match's id, or null when
        /// none match.
        /// </summary>
        private string GetCurrentMapId()
        {
            string current_scene_name = SceneManager.GetActiveScene().name;
            var maps = Data.Get<Map>().Values.ToList();
            for (int i = 0; i < maps.Count; i++)
            {
                Map map = maps[i];
                if (map.Scenes + "_" + map.Place == current_scene_name) return map.Id;
            }
            return null;
        }
    }
}
