using UnityEngine;

namespace Fenratro.Features
{
    public class ObjectComponent
    {
        public ObjectComponent(GameObject model)
        {
        }
        public GameObject Model { get; set; }
    }
}
