// Stand-in for the Unity engine (UnityEngine.SceneManagement, UnityEngine.Events): scenes, UnityEvent.
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public struct Scene
    {
        internal Scene(string name) => this.name = name;

        public string name { get; }

        public bool IsValid() => name != null;
    }

    // Loading only names the scene: no objects come with it and none are destroyed (there are no scene files).
    public static class SceneManager
    {
        const string FirstScene = "Main";
        static Scene active = new Scene(FirstScene);
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        internal static void Reset() => active = new Scene(FirstScene);

        // As in Unity, the load completes on the next frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, mode);

        // Completes on the next HostLoop frame (or later while allowSceneActivation is false); sceneName may be a path.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            var scene = new Scene(Path.GetFileNameWithoutExtension(sceneName));
            HostLoop.AddTicker(() =>
            {
                if (!op.allowSceneActivation)
                {
                    op.progress = 0.9f;
                    return false;
                }
                if (mode == LoadSceneMode.Single)
                {
                    active = scene;
                }
                sceneLoaded?.Invoke(scene, mode);
                op.Complete();
                return true;
            });
            return op;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (var l in listeners.ToArray())
            {
                l(arg0);
            }
        }
    }
}
