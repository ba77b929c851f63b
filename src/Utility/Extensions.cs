using System;
using System.Collections.Generic;
using System.Linq;
using Artemis;
using UnityEngine;

namespace Fenratro.Utility
{
    public static class Extensions
    {
        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        public static bool HasData<T>(this List<T> list)
        {
            return list != null && list.Count > 0;
        }

        /// <summary>
        /// A uniformly chosen element; default for an empty or null list.
        /// </summary>
        public static T Random<T>(this List<T> list)
        {
            if (!list.HasData())
                return default;
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        public static GameObject Instantiate(this GameObject prefab)
        {
            return UnityEngine.Object.Instantiate(prefab);
        }

        public static void Destroy(this GameObject go)
        {
            UnityEngine.Object.Destroy(go);
        }

        /// <summary>
        /// Stands the object at the position.
        /// </summary>
        public static void OnTerrain(this GameObject go, Vector3 position)
        {
            go.transform.position = position;
        }

        /// <summary>
        /// The existing component of type T, looked for in the children too when
        /// includeChildren is set; otherwise a new one added to the object.
        /// </summary>
        public static T AddComponentIfNotExist<T>(this GameObject go, bool includeChildren = false) where T : Component
        {
            T component = includeChildren ? go.GetComponentInChildren<T>() : go.GetComponent<T>();
            return component != null ? component : go.AddComponent<T>();
        }

        /// <summary>
        /// Runs the action on every descendant of root, depth first; root itself is skipped.
        /// </summary>
        public static void Traversal(this Transform root, Action<Transform> action)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                Transform child = root.GetChild(i);
                action(child);
                child.Traversal(action);
            }
        }

        /// <summary>
        /// The first component of the entity that is a T, whatever type it was added under.
        /// </summary>
        public static T GetBaseComponent<T>(this Entity entity)
        {
            return entity.GetComponents<T>().FirstOrDefault();
        }

        public static IEnumerable<T> GetComponents<T>(this Entity entity)
        {
            return entity.Components.OfType<T>();
        }
    }
}
