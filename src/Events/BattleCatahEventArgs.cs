using System;
using UnityEngine;

namespace Fenratro.Events
{
    /// <summary>
    /// A unit's animation catching (or letting go of) its target.
    /// </summary>
    public class BattleCatahEventArgs : EventArgs
    {
        public GameObject Catcher { get; set; }
        public GameObject Target { get; set; }
        public bool IsRelease { get; set; }
    }
}
