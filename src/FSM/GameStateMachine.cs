using System;
using BehaviourMachine;
using UnityEngine;

namespace Fenratro.FSM
{
    public class GameStateMachine : MonoBehaviour
    {
        public const string FINISHED = "FINISHED";
        public EventArgs eventArgs;
        public InternalStateBehaviour enabledState { get; }
        public InternalStateBehaviour lastEnabledState { get; }
        public void SendEvent(string eventName)
        { throw new NotImplementedException(); }
        public void SendEvent(string eventName, EventArgs args)
        { throw new NotImplementedException(); }
        public virtual void OnDestroy()
        { throw new NotImplementedException(); }
    }
}
