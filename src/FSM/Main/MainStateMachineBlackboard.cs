/*
 * A behaviour blackboard whose static fields hold fixed integer ids for the loading, battle,
 * cinematic and UI events and for the end of battle, cinematic and UI.
 */
using BehaviourMachine;
using Fenratro.Flow;
using Fenratro.Manager;
using Fenratro.UI;
using UnityEngine;

namespace Fenratro.FSM.Main
{
    public class MainStateMachineBlackboard : Blackboard
    {
        public static readonly int LOADING = 707031117;
        public static readonly int BATTLE = 151702105;
        public static readonly int CINEMATIC = 880649788;
        public static readonly int BATTLE_END = 1798207262;
        public static readonly int CINEMATIC_END = 2062559123;
        public static readonly int UI = 159331143;
        public static readonly int UI_END = 1318136918;
    }
}
