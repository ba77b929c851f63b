using Fenratro.Resource;
using UnityEngine;

namespace Fenratro.Components
{
    /// <summary>
    /// Runs the game's coroutines and holds the per-frame updater.
    /// </summary>
    public class UpdaterManager : MonoBehaviour, ICoroutineRunner
    {
        public UpdaterFrame Frame { get; set; } = new UpdaterFrame();
    }
}
