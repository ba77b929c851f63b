/*
 * Asks the actor on Source to open or fold its weapons, as chosen by IsOpen.
 */
using UnityEngine;
using System;
using Fenratro.Data;

namespace Fenratro.Events
{
    public class UnfoldingWeaponEventArgs : EventArgs
    {
        public GameObject Source { get; set; }
        public bool IsOpen { get; set; }

    }
}
