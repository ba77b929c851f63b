using System;
using System.Collections.Generic;
using Fenratro.Components;
using Fenratro.Features;
using Fenratro.FSM.Player;
using UnityEngine;

namespace Fenratro.Resource
{
    /// <summary>
    /// The prefabs whose components the game reads, built in code and keyed by the path the game
    /// loads them from.
    /// </summary>
    public static partial class BuiltInPrefabs
    {
        public static readonly Dictionary<string, Func<GameObject>> Builders = new Dictionary<string, Func<GameObject>>
        {
            ["Resources/Camera/Camera Rig"] = CameraRig,
            [GameConfig.BattleFSMPath] = BuildBattleStateMachine,
            [GameConfig.BattleManager] = BuildBattleManager,
            ["FSM/PlayerStateMachine"] = StateMachine<PlayerStateMachine>,
            ["FSM/NPCStateMachine"] = StateMachine<NPCStateMachine>,
        };

        /// <summary>
        /// The rig with its GameCamera, and a child holding the camera and its audio listener.
        /// </summary>
        private static GameObject CameraRig()
        {
            GameObject rig = GameObject.CreatePrefab("Camera Rig");
            var camera = new GameObject("Main Camera");
            camera.transform.SetParent(rig.transform);
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioListener>();
            rig.AddComponent<GameCamera>();
            return rig;
        }
    }
}
