using System;
using UnityEngine;

namespace Fenratro.Creator
{
    public class GameObjectPool
    {
        public GameObjectPool(string poolName, GameObject prefab, GameObject root, int size, PoolInflationType type)
        {
        }
        public GameObject rootObj;
        public GameObject NextAvailableObject(bool autoActive)
        { throw new NotImplementedException(); }
        public void ReturnObjectToPool(PoolObject poolObject)
        { throw new NotImplementedException(); }
    }
}
