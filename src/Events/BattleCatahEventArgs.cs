using System;
using UnityEngine;

namespace Fenratro.Events
{
    /// <summary>
    /// A unit's animation catching its target.
    /// </summary>
    public class BattleCatahEventArgs : EventArgs
    {
        public GameObject Catcher { get; set; }
    }
}
