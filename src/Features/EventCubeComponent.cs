using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Features
{
    public class EventCubeComponent
    {
        public EventCubeComponent(GameObject model, EventCube eventCube)
        {
        }
        public GameObject Model { get; set; }
    }
}
