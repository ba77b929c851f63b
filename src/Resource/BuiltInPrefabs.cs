using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fenratro.Resource
{
    /// <summary>
    /// The prefabs whose components the game reads, built in code and keyed by the path the game
    /// loads them from.
    /// </summary>
    public static partial class BuiltInPrefabs
    {
        public static readonly Dictionary<string, Func<GameObject>> Builders = new Dictionary<string, Func<GameObject>>
        {
            { GameConfig.BattleManager, BuildBattleManager },
        };
    }
}
