// Stand-in for the Unity engine (UnityEngine): Transform and its parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles
        {
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        internal Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform is null ? local : parentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentTransform is null ? p : parentTransform.InverseTransformPoint(p);
            return Vector3.Divide(Quaternion.Inverse(localRotation) * (q - localPosition), localScale);
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Enumerates a copy of the child list, so reparenting during the loop does not skip or
        /// repeat children. Unity's enumerator reads the live child list.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // Nothing to do for the same parent; a transform cannot go under itself.
            for (var t = parent; t is not null; t = t.parentTransform)
            {
                if (ReferenceEquals(t, this))
                {
                    return;
                }
            }
            if (ReferenceEquals(parent, parentTransform))
            {
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(parent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = parent is null ? scale : Vector3.Divide(scale, parent.lossyScale);
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                gameObject.Propagate();
            }
        }

        // Re-links without keeping the world pose and without messages.
        internal void Attach(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        // A direct child by name, or a path of names separated by '/'.
        public Transform Find(string n)
        {
            Transform t = n == null ? null : this;
            foreach (var part in n?.Split('/') ?? new string[0])
            {
                t = t?.children.Find(c => c.name == part);
            }
            return t;
        }
    }
}
