/*
 * A UnityEvent that carries a GameObject. It is serializable so its listeners can be set in the
 * Unity inspector.
 */
using UnityEngine;
using System;

namespace Fenratro.Events
{
    [Serializable]
    public class GameObjectEvent : UnityEngine.Events.UnityEvent<GameObject> { }
}
