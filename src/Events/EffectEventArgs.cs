using System;
using System.Collections.Generic;
using Fenratro.Animation;
using UnityEngine;

namespace Fenratro.Events
{
    /// <summary>
    /// An effect prefab (under Effects/) to spawn on the source, on each target, or flying between
    /// them; it lives Duration seconds.
    /// </summary>
    public class EffectEventArgs : EventArgs
    {
        public string PrefabPath { get; set; }
        public GameObject Source { get; set; }
        public List<GameObject> Target { get; set; }
        public bool IsOnTarget { get; set; }
        public bool IsEmitter { get; set; }
        public bool IsEmitReverse { get; set; }
        public bool IsEmitForward { get; set; }
        public bool IgnoreParent { get; set; }
        public bool IgnoreParentRotation { get; set; }
        public string ParentPath { get; set; }
        public AnimalAttachPoint ParentAttachPoint { get; set; }
        public string AttachPointPath { get; set; }
        public AnimalAttachPoint TargetAttachPoint { get; set; }
        public float Duration { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }
        public Vector3 Scale { get; set; } = Vector3.one;
    }
}
