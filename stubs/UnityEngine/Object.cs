// Stand-in for the Unity engine (UnityEngine): Object with its null semantics, Destroy, Instantiate, Find.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool dying;
        string objectName = "";

        // A component's name is its GameObject's.
        public string name
        {
            get => NameHolder.objectName;
            set => NameHolder.objectName = value;
        }

        Object NameHolder => this is Component c && c.gameObject is not null ? c.gameObject : this;

        static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object x, Object y) => IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);

        // Reference equality, except that a destroyed object equals null.
        public override bool Equals(object other) => ReferenceEquals(this, other) || (other is null && destroyed);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        // Deferred to the end of the frame in which it is due (t seconds of HostLoop time from now).
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                HostLoop.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow() => destroyed = true;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        // Copies a GameObject with its children and shallow copies (MemberwiseClone: lists are shared, unlike
        // Unity) of its components; fields pointing into the copied tree are re-pointed at the copies.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be copied here. Unity also accepts a component, copying its
            // whole GameObject and returning the copied component, and other object types.
            if (IsNull(original) || original is not GameObject source)
            {
                throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            if (parent is null)
            {
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
            }
            root.transform.Attach(parent);
            Func<Object, Object> remap = o => o is not null && map.TryGetValue(o, out var m) ? m : o;
            foreach (var c in map.Values)
            {
                if (c is Component copy and not Transform)
                {
                    for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (typeof(Object).IsAssignableFrom(f.FieldType))
                            {
                                f.SetValue(copy, remap((Object)f.GetValue(copy)));
                            }
                        }
                    }
                    copy.OnCloned(remap);
                }
            }
            root.Propagate();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
            {
                if (c is not Transform)
                {
                    var copy = (Component)c.MemberwiseClone();
                    copy.gameObject = go;
                    go.components.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.Attach(go.transform);
            }
            return go;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        // Components (or GameObjects) of the active GameObjects in the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in GameObject.all)
            {
                if (go.activeInHierarchy)
                {
                    if (go is T g)
                    {
                        found.Add(g);
                    }
                    foreach (var c in go.components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }
}
