using UnityEngine;

namespace Fenratro.Features
{
    /// <summary>
    /// The model an entity stands for in the scene.
    /// </summary>
    public class ObjectComponent
    {
        public ObjectComponent(GameObject model)
        {
            Model = model;
        }

        public GameObject Model { get; set; }
    }
}
