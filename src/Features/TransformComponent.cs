using UnityEngine;

namespace Fenratro.Features
{
    public class TransformComponent
    {
        public TransformComponent(Vector3 position, Vector3 forward)
        {
        }
    }
}
