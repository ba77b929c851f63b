// Stand-in for the Unity engine (UnityEngine.SceneManagement, UnityEngine.Events): scenes, UnityEvent.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
    }

    public struct Scene
    {
        internal Scene(string name) => this.name = name;

        public string name { get; }
    }

    // Loading only names the scene: no objects come with it and none are destroyed (there are no scene files).
    public static class SceneManager
    {
        const string FirstScene = "Main";
        static Scene active = new Scene(FirstScene);
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        internal static void Reset() => active = new Scene(FirstScene);

        // Completes on the next HostLoop frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            var scene = new Scene(sceneName);
            HostLoop.AddTicker(() =>
            {
                active = scene;
                sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
                op.Complete();
                return true;
            });
            return op;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // Only declared by the game (GameObjectEvent); nothing adds listeners or invokes it.
    public class UnityEvent<T0>
    {
    }
}
