using System;
using UnityEngine;

namespace Fenratro.Events
{
    /// <summary>
    /// A prefab to place in the scene; a Duration above zero destroys it after that many seconds.
    /// </summary>
    public class ObjectCreateEventArgs : EventArgs
    {
        public string PrefabPath { get; set; }
        public Transform Parent { get; set; }
        public Vector3 Position { get; set; }
        public float Duration { get; set; }
    }
}
