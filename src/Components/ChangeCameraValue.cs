using UnityEngine;

namespace Fenratro.Components
{
    public class ChangeCameraValue : MonoBehaviour
    {
        public Collider Box { get; set; }
    }
}
