using Fenratro.Features;
using Fenratro.FSM.Player;
using UnityEngine;

namespace Fenratro.Resource
{
    /// <summary>
    /// The player's and the NPCs' state-machine prefabs.
    /// </summary>
    public static partial class BuiltInPrefabs
    {
        static BuiltInPrefabs()
        {
            Builders["FSM/PlayerStateMachine"] = () => StateMachine<PlayerStateMachine>("PlayerStateMachine");
            Builders["FSM/NPCStateMachine"] = () => StateMachine<NPCStateMachine>("NPCStateMachine");
        }

        private static GameObject StateMachine<T>(string name) where T : Component
        {
            GameObject prefab = GameObject.CreatePrefab(name);
            prefab.AddComponent<T>();
            return prefab;
        }
    }
}
