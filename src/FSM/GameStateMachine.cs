using System;
using BehaviourMachine;

namespace Fenratro.FSM
{
    /// <summary>
    /// A state machine whose events may carry arguments: the state that an event enables reads
    /// them from eventArgs. An event sent without arguments clears them.
    /// </summary>
    public class GameStateMachine : StateMachine
    {
        public const string FINISHED = "FINISHED";
        public EventArgs eventArgs;

        public override bool SendEvent(string eventName)
        {
            return SendEvent(eventName, null);
        }

        public bool SendEvent(string eventName, EventArgs args)
        {
            eventArgs = args;
            return base.SendEvent(eventName);
        }

        public virtual void OnDestroy()
        {
        }
    }
}
