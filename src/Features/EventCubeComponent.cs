/*
 * Object component for an event cube's model that also keeps its EventCube data.
 */
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Features
{
    public class EventCubeComponent : ObjectComponent
    {
        public EventCubeComponent(GameObject model, EventCube eventCube) : base(model)
        {
            EventCube = eventCube;
        }

        public EventCube EventCube { get; set; }
    }
}
