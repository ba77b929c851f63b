/*
 * Describes one battle movement: the object that moves, the time it takes, a target position, and
 * the move and facing modes taken from BattleMoveEventNode.
 */
using System;
using UnityEngine;
using Fenratro.Animation;

namespace Fenratro.Events
{
    public class BattlMoveEventArgs : EventArgs
    {
        public GameObject Mover;
        public float MoveTime;
        public Vector3  Position = Vector3.zero;
        public BattleMoveEventNode.MoveTo Move;
        public BattleMoveEventNode.FaceTo Face;
    }
}
