/*
 * Event arguments carrying one battle event toggle time.
 */
using System;
using Fenratro.Data;

namespace Fenratro.FSM.Battle
{
    public class ToggleTimeEventArgs : EventArgs
    {
        public BattleEventToggleTime time;
    }
}
