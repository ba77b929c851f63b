/*
 * Keeps a stack of inactive prefab copies under a root named poolName plus "Pool", handing copies
 * out and taking them back. Each copy carries a PoolObject whose isPooled flag says whether it
 * sits in the stack.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fenratro.Creator
{
    /// <summary>
    /// Copies of one prefab kept inactive under rootObj. When none is left, INCREMENT adds one copy
    /// and DOUBLE as many as the pool already holds.
    /// </summary>
    public class GameObjectPool
    {
        private readonly string poolName;
        private readonly GameObject prefab;
        private readonly PoolInflationType type;
        private readonly Stack<PoolObject> available = new Stack<PoolObject>();
        /// <summary>
        /// Counts every copy made, handed out or not; DOUBLE grows by it, so a pool of 4 copies all
        /// in use grows to 8.
        /// </summary>
        private int total = 0;

        public GameObject rootObj;

        public GameObjectPool(string poolName, GameObject prefab, GameObject root, int size, PoolInflationType type)
        {
            this.poolName = poolName;
            this.prefab = prefab;
            this.type = type;
            rootObj = new GameObject(poolName + "Pool");
            rootObj.transform.SetParent(root.transform, false);
            Populate(size);
        }

        private void Populate(int count)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject go = Object.Instantiate(prefab, rootObj.transform);
                go.name = prefab.name;
                PoolObject poolObject = go.AddComponent<PoolObject>();
                poolObject.poolName = poolName;
                poolObject.isPooled = true;
                go.SetActive(false);
                available.Push(poolObject);
                total++;
            }
        }

        public GameObject NextAvailableObject(bool autoActive)
        {
            // With total 0 the pool grows by one copy even under DOUBLE, since doubling zero would
            // leave nothing to pop.
            if (available.Count == 0)
                Populate(type == PoolInflationType.INCREMENT || total == 0 ? 1 : total);

            PoolObject poolObject = available.Pop();
            poolObject.isPooled = false;
            GameObject go = poolObject.gameObject;
            // Moves the copy out of the pool's root to the scene's top level.
            go.transform.SetParent(null, false);
            if (autoActive)
                go.SetActive(true);
            return go;
        }

        /// <summary>
        /// An object already back in the pool is not added twice.
        /// </summary>
        public void ReturnObjectToPool(PoolObject poolObject)
        {
            // A second return would push the same copy twice, letting two callers get one object.
            if (poolObject.isPooled)
                return;

            poolObject.isPooled = true;
            GameObject go = poolObject.gameObject;
            go.SetActive(false);
            go.transform.SetParent(rootObj.transform, false);
            available.Push(poolObject);
        }
    }
}
