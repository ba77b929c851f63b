using UnityEngine;

namespace Fenratro.Resource
{
    /// <summary>
    /// The player's and the NPCs' state-machine prefabs.
    /// </summary>
    public static partial class BuiltInPrefabs
    {
        private static GameObject StateMachine<T>() where T : Component
        {
            GameObject prefab = GameObject.CreatePrefab(typeof(T).Name);
            prefab.AddComponent<T>();
            return prefab;
        }
    }
}
