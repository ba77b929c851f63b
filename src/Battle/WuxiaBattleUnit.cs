using System;
using System.Collections.Generic;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Battle
{
    public class WuxiaBattleUnit : MonoBehaviour
    {
        public int NumberOfFaction { get; set; }
        public List<WuxiaUnit> WuxiaUnits { get; set; }
        public List<WuxiaUnit> this[Faction faction]
        {
            get { throw new NotImplementedException(); }
        }
        public event Action<WuxiaUnit> UnitAdd;
        public event Action<WuxiaUnit> UnitRemove;
        public event Action<WuxiaUnit> UpdateUnit;
        public void OnUnitDestory(WuxiaUnit unit, bool isDead)
        { throw new NotImplementedException(); }
    }
}
