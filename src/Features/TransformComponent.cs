using UnityEngine;

namespace Fenratro.Features
{
    /// <summary>
    /// Where the entity's model was placed when it was built.
    /// </summary>
    public class TransformComponent
    {
        public TransformComponent(Vector3 position, Vector3 forward)
        {
            Position = position;
            Forward = forward;
        }

        public Vector3 Position { get; set; }
        public Vector3 Forward { get; set; }
    }
}
