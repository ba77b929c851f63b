using UnityEngine;

namespace Fenratro.Components
{
    public class UpdaterManager : MonoBehaviour
    {
        public UpdaterFrame Frame { get; set; }
    }
}
