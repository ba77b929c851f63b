using UnityEngine;

namespace Fenratro.Components
{
    /// <summary>
    /// A box in the scene inside which the camera's values change; Box turns it on and off.
    /// </summary>
    public class ChangeCameraValue : MonoBehaviour
    {
        public Collider Box { get; set; }

        private void Awake()
        {
            Box = GetComponent<Collider>() ?? gameObject.AddComponent<BoxCollider>();
        }
    }
}
