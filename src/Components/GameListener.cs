using UnityEngine;

namespace Fenratro.Components
{
    public class GameListener : MonoBehaviour
    {
        public Transform target;
    }
}
