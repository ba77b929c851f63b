/*
 * Event arguments carrying a single flag, isDead, and nothing else.
 */
using System;

namespace Fenratro.Battle
{
    public class UnitDestoryArgs : EventArgs
    {
        public bool isDead;
    }
}
