using System;
using BehaviourMachine;

namespace Fenratro.FSM
{
    /// <summary>
    /// A state of a GameStateMachine of type T, which it reaches through fsm.
    /// </summary>
    public class GameState<T> : InternalStateBehaviour where T : GameStateMachine
    {
        protected T fsm;

        /// <summary>
        /// States are added to their machine's GameObject, so the machine is known from the start.
        /// </summary>
        private void Awake()
        {
            fsm = GetComponent<T>();
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public void SendEvent(string eventName)
        {
            fsm.SendEvent(eventName);
        }

        public void SendEvent(string eventName, EventArgs args)
        {
            fsm.SendEvent(eventName, args);
        }
    }
}
