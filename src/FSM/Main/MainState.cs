/*
 * Base class for the states of the main flow. Its properties are shortcuts onto Game's services.
 * Its static UI fields are shared by every state, so a loading screen opened by one state is the
 * one another state updates. The helpers pause and resume the player and NPCs, hide event cubes
 * and resident UI, fade the black screen, switch culling on or off, record and write camera info,
 * and toggle the boxes of ChangeCameraValue objects.
 */
using BehaviourMachine;
using Fenratro.Components;
using Fenratro.Controller;
using Fenratro.Creator;
using Fenratro.Data;
using Fenratro.Features;
using Fenratro.Flow;
using Fenratro.FSM.NPC;
using Fenratro.FSM.Player;
using Fenratro.FSM.StateMachines;
using Fenratro.Manager;
using Fenratro.Resource;
using Fenratro.UI;
using Fenratro.Utility;
using UnityEngine;

/// <summary>
/// ███所有的流程都彙除在主流程，每個節點就像是各自整理好的流程。
/// ██████只要想在主流程中，增加額外的功能需求，可以從這邊繼承。
/// FSM流程機制
/// </summary>
namespace Fenratro.FSM.Main
{
    public class MainState : GameState<MainStateMachine>
    {
        #region Properties
        /// <summary>
        ///     ███整理出來的加載畫面，以後如果想換加載畫面可以提到這層修改
        /// </summary>
        protected static UILoading loading;
        /// <summary>
        /// Filled lazily by HideNurturance from the UI manager.
        /// </summary>
        protected static UINurturance uiNurturance;

        /// <summary>
        ///     被缓存一对象。
        /// </summary>
        protected static UIEnding ui_ending;

        internal IEntityManager EntityManager => Game.EntityManager;
        internal ICullingManager Culling => Game.Culler;
        internal UIManager UI => Game.UI;
        internal GameData GameData => Game.GameData;
        internal GameWorldPool WorldPool => Game.WorldPool;
        internal IDataProvider Data => Game.Data;
        internal IResourceProvider Resource => Game.Resource;

        #endregion

        #region Functions
        /// <summary>
        /// The player helpers look up the player state machine by GameConfig.Player and do nothing
        /// when it is absent.
        /// </summary>
        protected void PlayerPause()
        {
            var playerSM = EntityManager.GetComponent<PlayerStateMachine>(GameConfig.Player);
            if (playerSM == null) return;
            playerSM.IsPause = true;
        }

        protected void PlayerResume()
        {
            var playerSM = EntityManager.GetComponent<PlayerStateMachine>(GameConfig.Player);
            if (playerSM == null) return;
            playerSM.IsPause = false;
        }

        protected void PlayerStopCustom()
        {
            var playerSM = EntityManager.GetComponent<PlayerStateMachine>(GameConfig.Player);
            if (playerSM == null) return;
            playerSM.ActorController.StopCustom();
        }

        protected void HideNurturance() // 關閉育成用
        {
            if (uiNurturance == null)
            {
                // 應該是生成在 ResidentUI
                uiNurturance = Game.UI.Get<UINurturance>();
            }

            if (uiNurturance != null)
                uiNurturance.Hide();
        }

        /// <summary>
        /// NPC state machines are always paused, whatever the argument. Models are only deactivated
        /// when false is passed; true leaves them as they are rather than activating them.
        /// </summary>
        protected void NpcPause(bool isModelActive)
        {
            var ns = EntityManager.GetEntities(EntityType.NPC);
            foreach (var n in ns)
            {
                var sm = n.GetComponent<NPCStateMachine>();
                if (sm != null)
                    sm.IsPause = true;

                var model = n.GetComponent<NpcComponent>()?.Model;
                if (model != null)
                {
                    if (!isModelActive && model.activeSelf)
                        model.SetActive(isModelActive);
                }
            }
        }

        protected void HideEventCube()
        {
            var ecs = EntityManager.GetEntities(EntityType.EVENTCUBE);
            foreach (var ec in ecs)
            {
                var cubemodel = ec.GetComponent<EventCubeComponent>()?.Model;
                cubemodel?.SetActive(false);
            }
        }

        /// <summary>
        /// The NPC and event-cube sorting runs when GetValue is called on a new action.
        /// </summary>
        protected void SortOutNpcAndEventCube()
        {
            // 整理NPC事件
            var sortOutAction = new SortOutNpcAndEventCubeAction();
            sortOutAction.GetValue();
        }

        protected void CullingPause()
        {
            // The reference transform is cleared and culling disabled. CullingResume re-enables
            // culling only once the player has a model to follow; otherwise it stays off.
            if (Culling == null) return;

            Culling.ReferenceTransform = null;
            Culling.Enabled = false;
        }

        protected void CullingResume()
        {
            if (Culling == null) return;

            var model = EntityManager.GetComponent<ObjectComponent>(GameConfig.Player)?.Model;
            if (model == null) return;
            Culling.ReferenceTransform = model.transform;
            Culling.Enabled = true;
        }

        protected void HideResidentUI()
        {
            if (UI == null) return;

            UI.HideResidentUI();
        }

        protected void OpenResidentUI()
        {
            if (UI == null) return;

            UI.OpenResidentUI();
        }

        /// <summary>
        /// Both fades open the black-screen UI and pass GameConfig.BlackScreenFadeTime and the
        /// callback to DoFade. Only the direction flag differs.
        /// </summary>
        protected void BlackScreenFadeIn(System.Action onCompleted = null)
        {
            var blackScreenUI = UI.Open<UIBlackScreen>();
            if (blackScreenUI != null)
                blackScreenUI.DoFade(true, GameConfig.BlackScreenFadeTime, onCompleted);
        }

        protected void BlackScreenFadeOut(System.Action onCompleted = null)
        {
            var blackScreenUI = UI.Open<UIBlackScreen>();
            if (blackScreenUI != null)
                blackScreenUI.DoFade(false, GameConfig.BlackScreenFadeTime, onCompleted);
        }

        protected void RecordCameraInfo()
        {
            GameData.RecordCameraInfo();
        }

        protected void WriteCameraInfo()
        {
            GameData.WriteCameraInfo();
        }

        protected void CloseAllChangeCameraValue()
        {
            // FindObjectsOfType returns only active objects, so boxes on inactive
            // ChangeCameraValue objects are left unchanged by both toggles.
            var changecameras = GameObject.FindObjectsOfType<ChangeCameraValue>();
            for (int i = 0; i < changecameras.Length; i++)
            {
                changecameras[i].Box.enabled = false;
            }
        }

        protected void OpenAllChangeCameraValue()
        {
            var changecameras = GameObject.FindObjectsOfType<ChangeCameraValue>();
            for (int i = 0; i < changecameras.Length; i++)
            {
                changecameras[i].Box.enabled = true;
            }
        }

        #endregion
    }
}
