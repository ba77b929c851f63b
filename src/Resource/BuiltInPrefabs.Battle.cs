using Fenratro.Battle;
using UnityEngine;

namespace Fenratro.Resource
{
    public static partial class BuiltInPrefabs
    {
        /// <summary>
        /// The battle manager with its grid and units beneath it.
        /// </summary>
        private static GameObject BuildBattleManager()
        {
            GameObject prefab = GameObject.CreatePrefab("WuxiaBattleManager");
            var grid = new GameObject("Grid");
            grid.transform.SetParent(prefab.transform, false);
            var units = new GameObject("Units");
            units.transform.SetParent(prefab.transform, false);
            var manager = prefab.AddComponent<WuxiaBattleManager>();
            manager.GridGenerator = grid.AddComponent<WuxiaBattleGrid>();
            manager.UnitGenerator = units.AddComponent<WuxiaBattleUnit>();
            return prefab;
        }
    }
}
