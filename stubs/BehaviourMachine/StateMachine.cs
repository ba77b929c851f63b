// Stand-in for the BehaviourMachine asset: Blackboard, states and a state machine built in code.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BehaviourMachine
{
    public class Blackboard : MonoBehaviour
    {
    }

    public class InternalStateBehaviour : MonoBehaviour
    {
        // The component's type name.
        public string stateName => GetType().Name;
    }

    // States are components kept disabled except the enabled one, so changing state runs OnDisable of the old one
    // and OnEnable of the new one. Events and changes asked for during a change run after it, in order.
    public class StateMachine : MonoBehaviour
    {
        Dictionary<(InternalStateBehaviour, string), InternalStateBehaviour> transitions = new Dictionary<(InternalStateBehaviour, string), InternalStateBehaviour>();
        Dictionary<string, InternalStateBehaviour> globalTransitions = new Dictionary<string, InternalStateBehaviour>();
        Queue<Action> pending = new Queue<Action>();
        bool changing;
        InternalStateBehaviour startState;

        public InternalStateBehaviour enabledState { get; private set; }
        public InternalStateBehaviour lastEnabledState { get; private set; }

        // Disables the state unless it is the enabled one.
        void AddState(InternalStateBehaviour state)
        {
            state.enabled = ReferenceEquals(state, enabledState);
        }

        // Adds a new state component to this GameObject, created disabled so its OnEnable does not run.
        public T AddState<T>() where T : InternalStateBehaviour
        {
            var state = (T)gameObject.AddComponent(typeof(T), false);
            AddState(state);
            return state;
        }

        public void AddTransition(InternalStateBehaviour from, string eventName, InternalStateBehaviour to)
        {
            AddState(from);
            AddState(to);
            transitions[(from, eventName)] = to;
        }

        public void AddGlobalTransition(string eventName, InternalStateBehaviour to)
        {
            AddState(to);
            globalTransitions[eventName] = to;
        }

        public void SetStartState(InternalStateBehaviour state)
        {
            AddState(state);
            startState = state;
        }

        // Enables the start state if no state is enabled yet.
        public void StartMachine()
        {
            if (enabledState is null)
            {
                ChangeState(startState);
            }
        }

        // Disables the enabled state (it becomes lastEnabledState), then enables the given one.
        void ChangeState(InternalStateBehaviour state)
        {
            if (changing)
            {
                pending.Enqueue(() => ChangeState(state));
            }
            else if (state is not null)
            {
                AddState(state);
                changing = true;
                var old = enabledState;
                lastEnabledState = old ?? lastEnabledState;
                enabledState = state;
                try
                {
                    if (old is not null)
                    {
                        old.enabled = false;
                    }
                    state.enabled = true;
                }
                finally
                {
                    changing = false;
                }
                for (int i = 0; i < 10000 && !changing && pending.Count > 0; i++)
                {
                    pending.Dequeue()();
                }
            }
        }

        // Follows the enabled state's transition for the event, else the global one. Returns whether a transition
        // was taken (false for an unknown event, and for one queued during a change).
        public virtual bool SendEvent(string eventName) => Fire(eventName);

        bool Fire(string eventName)
        {
            if (changing)
            {
                pending.Enqueue(() => Fire(eventName));
                return false;
            }
            InternalStateBehaviour to = null;
            if (eventName == null || (!transitions.TryGetValue((enabledState, eventName), out to) && !globalTransitions.TryGetValue(eventName, out to)))
            {
                return false;
            }
            ChangeState(to);
            return true;
        }

        internal override void OnCloned(Func<Object, Object> remap)
        {
            base.OnCloned(remap);
            InternalStateBehaviour Map(InternalStateBehaviour s) => (InternalStateBehaviour)remap(s);
            var copied = new Dictionary<(InternalStateBehaviour, string), InternalStateBehaviour>();
            var copiedGlobal = new Dictionary<string, InternalStateBehaviour>();
            foreach (var t in transitions)
            {
                copied[(Map(t.Key.Item1), t.Key.Item2)] = Map(t.Value);
            }
            foreach (var t in globalTransitions)
            {
                copiedGlobal[t.Key] = Map(t.Value);
            }
            transitions = copied;
            globalTransitions = copiedGlobal;
            pending = new Queue<Action>();
        }
    }
}
