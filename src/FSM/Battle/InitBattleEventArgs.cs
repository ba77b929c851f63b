/*
 * Carries the battle id that InitBattle reads by casting eventArgs.
 */
using System;

namespace Fenratro.FSM.Battle
{
    public class InitBattleEventArgs : EventArgs
    {
        public bool IsEditor;
        public string BattleID;
    }
}
