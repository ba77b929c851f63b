/*
 * Describes a sound to play: its resource path, the object it belongs to, a delay, whether it
 * plays in 3D, and its volume.
 */
using System;
using UnityEngine;

namespace Fenratro.Events
{
    public class SoundEventArgs : EventArgs
    {
        public string SoundPath { get; set; }
        public GameObject Parent { get; set; }
        public float Delay { get; set; }

        public bool Is3D { get; set; }

        public float SoundVolume { get; set; }
    }
}
