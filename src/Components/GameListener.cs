using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.Components
{
    /// <summary>
    /// The one audio listener of the game; it stays on its target.
    /// </summary>
    public class GameListener : MonoBehaviour
    {
        public Transform target;

        private void Awake()
        {
            gameObject.AddComponentIfNotExist<AudioListener>();
        }

        private void LateUpdate()
        {
            if (target != null)
                transform.position = target.position;
        }
    }
}
