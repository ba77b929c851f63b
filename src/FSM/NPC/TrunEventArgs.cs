/*
 * Arguments of TURN: the direction to face and a callback run after the turn.
 */
using System;
using UnityEngine;

namespace Fenratro.FSM.NPC
{
    public class TrunEventArgs : EventArgs
    {
        public Vector3 Direction { get; set; }
        public Action OnCompleted { get; set; }
    }
}
