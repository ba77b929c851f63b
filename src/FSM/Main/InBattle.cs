/*
 * Main-machine state that carries the game into and out of a battle. On entry it records the
 * camera and fades out, then handles the arguments. With BattleEventArgs it stores the id and
 * either starts the battle on the current map or sends LOADING to reach the battle's map first.
 * Re-entry without args starts the stored battle, or exits with BATTLE_END once battleEnd is set
 * or no id is stored. Leaving tears the battle down, shows the player model again and restores the
 * camera, unless the battle manager still reports InBattle.
 */
using Artemis;
using Fenratro.Data;
using Fenratro.FSM.Battle;
using Fenratro.Flow;
using Fenratro.Components;
using Fenratro.Features;
using Fenratro.UI;
using Fenratro.Utility;
using System;
using UnityEngine;

namespace Fenratro.FSM.Main
{
    public class BattleEventArgs : EventArgs
    {
        public string BattleId { get; set; }
    }
    public class InBattle : MainState
    {
        GameObject battleFSM;
        string battleId;
        bool battleEnd;

        protected override void OnEnable()
        {
            GameCamera gc = Game.MainCamera;
            Debug.Log("進戰鬥紀錄 ~~~~~~~~~~~~: " + gc.Mode);
            RecordCameraInfo();
            BlackScreenFadeOut(Execute);
            GameData.InBattle = true;
        }

        /// <summary>
        /// Runs as the callback handed to BlackScreenFadeOut.
        /// </summary>
        void Execute()
        {
            NpcPause(false);
            UI.HideAll();

            var player = EntityManager.GetPlayerEntity();
            player.GetComponent<ObjectComponent>().Model.SetActive(false);

            var eventArg = fsm.eventArgs as BattleEventArgs;

            //如果向右邊傳入為 null , 表示離開戰鬥
            //這個原因 , 是因為有強制戰鬥的關係
            //如果遊戲結束 , 所到的地方 , 沒有接東西 , 是設計不良 , else if 用來解決這個多情況
            if (eventArg == null)
            {
                if (battleEnd || string.IsNullOrEmpty(battleId))
                {
                    ExitBattle();
                }
                else
                {
                    StartBattle();
                }
            }
            else
            {
                if (string.IsNullOrEmpty(eventArg.BattleId))
                {
                    Logger.LogError("進入戰鬥時出問題, 沒有戰鬥編號");
                    ExitBattle();
                }
                else
                {
                    Initialization(eventArg.BattleId);
                    // battleId was just set by Initialization. An unknown area or grid falls
                    // through ?. to a null MapId, which leads to the exit below.
                    var area = Data.Get<BattleArea>(battleId);
                    var grid = Data.Get<BattleGrid>(area?.BattleMap);
                    if (string.IsNullOrEmpty(grid?.MapId))
                    {
                        Logger.LogError("進入戰鬥時出問題, 沒有戰鬥場景編號");
                        ExitBattle();
                    }
                    else if (grid.MapId == GameData.MapId)
                    {
                        StartBattle();
                    }
                    else
                    {
                        LoadingEventArgs arg = new LoadingEventArgs();
                        arg.MapId = grid.MapId;
                        arg.LoadType = LoadType.Default;
                        SendEvent("LOADING", arg);
                        // If sending LOADING disables this state, its OnDisable sets battleEnd;
                        // clearing the flag afterwards makes the later re-entry start the battle
                        // instead of exiting.
                        battleEnd = false; // OnDisable took the trip to the map for the battle's end
                    }
                }
            }
        }

        private void Initialization(string battleId)
        {
            this.battleId = battleId;
            battleFSM = null;
            battleEnd = false;
        }

        private void StartBattle()
        {
            var battleStateMachineObject = Resource.Load<GameObject>(GameConfig.BattleFSMPath);
            if (battleStateMachineObject == null)
            {
                Logger.LogError($"找不到路徑: {GameConfig.BattleFSMPath} 的prefab");
                ExitBattle();
                return;
            }

            battleFSM = battleStateMachineObject.Instantiate();

            var stateMachine = battleFSM.GetComponent<BattleStateMachine>();
            if (stateMachine)
            {
                stateMachine.StartBattle(battleId);
                // Registering on Game lets OnDisable check BattleManager.InBattle.
                Game.BattleStateMachine = stateMachine;
            }
        }

        private void ExitBattle()
        {
            SendEvent("BATTLE_END");
        }

        /// <summary>
        /// EndBattle clears BattleManager.InBattle before sending BATTLE_END, so leaving after a
        /// finished battle passes the check below. Leaving while InBattle is still true keeps the
        /// battle objects and battleEnd unchanged.
        /// </summary>
        protected override void OnDisable()
        {
            // 如果是從戰鬥狀態回來, 不清理掉戰鬥
            // 因為被判負戰鬥可以重試
            // 除了這裡, 還要從戰鬥回來時預防是回到城中全黑
            if (Game.BattleStateMachine != null && Game.BattleStateMachine.BattleManager.InBattle == true)
                return;

            battleEnd = true;

            if (battleFSM != null)
            {
                // Destroyed after half a second; BattleStateMachine.OnDestroy then destroys its
                // manager and closes the battle UI.
                Destroy(battleFSM, 0.5f);
                battleFSM = null;
                Game.BattleStateMachine = null;
            }

            var player = EntityManager.GetPlayerEntity();
            if(player != null)
            {
                var go = player.GetComponent<ObjectComponent>().Model;
                if (go != null)
                    go.SetActive(true);
            }
            else
            {
                Debug.LogError("結束戰鬥找不到玩家!!!");
            }

            GameData.InBattle = false;

            WriteCameraInfo();
        }
    }
}
