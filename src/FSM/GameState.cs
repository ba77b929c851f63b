using System;
using BehaviourMachine;

namespace Fenratro.FSM
{
    public class GameState<T> : InternalStateBehaviour
    {
        protected T fsm;
        protected virtual void OnEnable()
        { throw new NotImplementedException(); }
        protected virtual void OnDisable()
        { throw new NotImplementedException(); }
        public void SendEvent(string eventName)
        { throw new NotImplementedException(); }
        public void SendEvent(string eventName, EventArgs args)
        { throw new NotImplementedException(); }
    }
}
