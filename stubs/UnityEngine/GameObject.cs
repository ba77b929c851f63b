// Stand-in for the Unity engine (UnityEngine): GameObject and its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every live GameObject (the scene), for FindObjectOfType and the frame loop.
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        // Stand-in only: a prefab asset built in code. It is outside the scene (its behaviours never run, Find skips
        // it) and Instantiate gives a live copy. Parent children to it before adding their components.
        public static GameObject CreatePrefab(string name) => new GameObject(name) { asset = true };

        public Transform transform { get; }
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Propagate();
            }
        }

        // Brings the behaviours of this object and its children in line with their active state.
        internal void Propagate()
        {
            foreach (var c in components.ToArray())
            {
                (c as Behaviour)?.Sync();
            }
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.Propagate();
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        // Awake (and OnEnable if enabled) run at once when active; Start on the next frame.
        internal Component AddComponent(Type componentType, bool enabled)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                b.isEnabled = enabled;
                b.Sync();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            var found = GetComponents<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            Collect(found, true, false);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default;
        }

        // Depth first, this object first; inactive objects only when asked for.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive, true);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive, bool children)
        {
            if (includeInactive || activeInHierarchy)
            {
                foreach (var c in components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
                foreach (var child in children ? transform.children : new List<Transform>())
                {
                    child.gameObject.Collect(found, includeInactive, true);
                }
            }
        }

        // Children first, then this object's behaviours (OnDisable, OnDestroy), then its Transform.
        internal override void DestroyNow()
        {
            if (!dying)
            {
                dying = true;
                foreach (var child in transform.children.ToArray())
                {
                    child.gameObject.DestroyNow();
                }
                foreach (var c in components.ToArray())
                {
                    c.DestroyNow();
                }
                destroyed = true;
                transform.Attach(null);
                all.Remove(this);
            }
        }
    }
}
