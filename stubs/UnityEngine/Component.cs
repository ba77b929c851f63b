// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour and its messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        // Called on each copy made by Instantiate, after its fields were re-pointed at the copies.
        internal virtual void OnCloned(Func<Object, Object> remap)
        {
        }

        // A Transform goes only with its GameObject.
        internal override void DestroyNow()
        {
            if (!dying && (this is not Transform || gameObject.dying))
            {
                dying = true;
                (this as Behaviour)?.Sync();
                (this as Behaviour)?.Send("OnDestroy");
                destroyed = true;
                gameObject?.components.Remove(this);
            }
        }
    }

    public class Behaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool isEnabled = true;
        internal bool awoken;
        internal bool live;
        internal bool started;
        internal bool startQueued;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Sync();
                }
            }
        }

        public bool isActiveAndEnabled => isEnabled && !dying && !destroyed && gameObject is not null && gameObject.activeInHierarchy;

        // Runs Awake (once, when first active), OnEnable and OnDisable as the enabled and active state requires;
        // coroutines stop when the GameObject is inactive.
        internal void Sync()
        {
            if (gameObject is null || destroyed)
            {
                return;
            }
            if (!awoken && !dying && gameObject.activeInHierarchy)
            {
                awoken = true;
                Send("Awake");
            }
            bool goActive = !dying && gameObject.activeInHierarchy;
            if (goActive && isEnabled && !live)
            {
                live = true;
                if (!started && !startQueued)
                {
                    startQueued = true;
                    HostLoop.pendingStart.Add(this);
                }
                Send("OnEnable");
            }
            else if (!(goActive && isEnabled) && live)
            {
                live = false;
                Send("OnDisable");
            }
            if (!goActive)
            {
                (this as MonoBehaviour)?.StopAllCoroutines();
            }
        }

        internal override void OnCloned(Func<Object, Object> remap) => awoken = live = started = startQueued = false;

        // Calls a message by name like the engine: instance, any access, parameterless, the most derived declaration
        // (a virtual one dispatches to the override); OnDestroy only after Awake. Exceptions are logged.
        internal object Send(string message)
        {
            if (!messages.TryGetValue((GetType(), message), out var method))
            {
                for (Type t = GetType(); method == null && t != typeof(Behaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(GetType(), message)] = method;
            }
            try
            {
                return method == null || (message == "OnDestroy" && !awoken) ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                HostLoop.Report(e);
                return null;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield, then on the frame loop.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (dying || destroyed || gameObject is null || !gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine ?? throw new ArgumentNullException(nameof(routine)));
            HostLoop.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines() => HostLoop.coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner, this));
    }
}
