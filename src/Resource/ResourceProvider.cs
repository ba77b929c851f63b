using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Object = UnityEngine.Object;

namespace Fenratro.Resource
{
    /// <summary>
    /// Loads assets by their path under GameConfig.AssetBundlePath next to the program. Text files
    /// there are TextAssets; the prefabs that BuiltInPrefabs builds are made in code; any other
    /// path that the asset sheet lists is a blank placeholder (art, sound, video: silence or black
    /// of the seconds that its line gives after the path), and a path it does not list is missing
    /// (null).
    /// </summary>
    public class ResourceProvider : IResourceProvider
    {
        private readonly string root;
        private readonly Dictionary<string, float> sheet = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public ResourceProvider()
        {
            root = Path.Combine(AppContext.BaseDirectory, GameConfig.AssetBundlePath);
            string sheetPath = Path.Combine(AppContext.BaseDirectory, GameConfig.AssetBundleSheet);
            if (File.Exists(sheetPath))
            {
                foreach (string line in File.ReadAllLines(sheetPath))
                {
                    string[] cells = line.Split('\t', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    if (cells.Length > 0)
                        sheet[cells[0]] = cells.Length > 1 ? float.Parse(cells[1], CultureInfo.InvariantCulture) : 0;
                }
            }
        }

        public T Load<T>(string path) where T : Object
        {
            if (string.IsNullOrEmpty(path))
                return null;
            string key = typeof(T).Name + ":" + path;
            if (cache.TryGetValue(key, out Object cached) && cached != null)
                return cached as T;

            Object asset = null;
            string file = Path.Combine(root, path);
            if (typeof(T) == typeof(GameObject) && BuiltInPrefabs.Builders.TryGetValue(path, out Func<GameObject> build))
                asset = build();
            else if (typeof(T) == typeof(TextAsset) && File.Exists(file))
                asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(path) };
            else if (sheet.TryGetValue(path, out float length))
                asset = Placeholder<T>(Path.GetFileNameWithoutExtension(path), length);

            if (asset != null)
                cache[key] = asset;
            return asset as T;
        }

        /// <summary>
        /// As the engine's asynchronous loads do, the asset comes on a later frame.
        /// </summary>
        public async Task<T> LoadAsync<T>(string path) where T : Object
        {
            await Task.Yield();
            return Load<T>(path);
        }

        /// <summary>
        /// Scenes are the engine's: the stand-in loads an empty scene of the file's name.
        /// </summary>
        public Task LoadSceneAsync(string path)
        {
            var done = new TaskCompletionSource<bool>();
            string name = Path.GetFileNameWithoutExtension(path);
            Debug.Log("[Scene] " + name + " loads");
            AsyncOperation operation = SceneManager.LoadSceneAsync(name);
            operation.completed += _ => done.TrySetResult(true);
            return done.Task;
        }

        private static Object Placeholder<T>(string name, float length) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
                return GameObject.CreatePrefab(name);
            Object asset = (Object)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            if (asset is AudioClip clip)
                clip.length = length;
            else if (asset is VideoClip video)
                video.length = length;
            return asset;
        }
    }
}
