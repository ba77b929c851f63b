/*
 * Keeps named GameObject pools under one root object that survives scene loads. Each name gets one
 * pool, created either by InitPool or on the first request when autoCreate is positive. Objects
 * are handed out by pool name. They are returned through their PoolObject component, which records
 * the pool they belong to. ClearPool destroys each pool's root object and forgets every pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fenratro.Creator
{
    /// <summary>
    /// Marks a pooled instance with the name of its owning pool. ReturnObjectToPool ignores objects
    /// that lack this component.
    /// </summary>
    public class PoolObject : MonoBehaviour
    {
        public string poolName;
        public bool isPooled;
    }

    public class GameWorldPool
    {
        private GameObject root;
        private Dictionary<string, GameObjectPool> poolDict = new Dictionary<string, GameObjectPool>();

        public GameWorldPool()
        {
            root = new GameObject("GameWoeldPool");
            root.AddComponent<Fenratro.Components.DontDestroyOnLoad>();
        }

        public void InitPool(string poolName, GameObject prefab, int size, PoolInflationType type = PoolInflationType.DOUBLE)
        {
            // A duplicate name is ignored, so the first prefab, size and growth type registered
            // under a name stay in use.
            if (poolDict.ContainsKey(poolName))
            {
                return;
            }

            poolDict[poolName] = new GameObjectPool(poolName, prefab, root, size, type);
        }

        public GameObject GetObjectFromPool(string poolName, GameObject prefab, bool autoActive = true, int autoCreate = 0)
        {
            GameObject result = null;
            // With autoCreate above 0, a missing pool is created at that size and grows by
            // INCREMENT. With autoCreate 0 and no pool, the result stays null.
            if (!poolDict.ContainsKey(poolName) && autoCreate > 0)
            {
                InitPool(poolName, prefab, autoCreate, PoolInflationType.INCREMENT);
            }

            if (poolDict.ContainsKey(poolName))
            {
                GameObjectPool pool = poolDict[poolName];
                result = pool.NextAvailableObject(autoActive);
            }

            return result;
        }

        public void ReturnObjectToPool(GameObject go)
        {
            PoolObject poolObject = go.GetComponent<PoolObject>();
            if (poolObject == null)
            {
                return;
            }

            GameObjectPool pool = null;
            // An object whose recorded pool name is no longer registered, for example after
            // ClearPool, is left as it is.
            if (poolDict.TryGetValue(poolObject.poolName, out pool))
            {
                pool.ReturnObjectToPool(poolObject);
            }
        }

        public void ReturnTransformToPool(Transform t)
        {
            if (t == null)
            {
                return;
            }

            // The object is deactivated and detached from its parent before going back to its
            // pool. Passing false keeps its local transform values.
            t.gameObject.SetActive(false);
            t.SetParent(null, false);
            ReturnObjectToPool(t.gameObject);
        }

        public void ClearPool()
        {
            foreach (KeyValuePair<string, GameObjectPool> pair in poolDict)
            {
                Object.Destroy(pair.Value.rootObj);
            }

            poolDict.Clear();
        }
    }
}
