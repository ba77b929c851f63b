using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenratro.Data;
using Fenratro.FSM.Main;
using UnityEngine;

namespace Fenratro.Battle
{
    public class WuxiaBattleManager : MonoBehaviour
    {
        public WuxiaBattleWinLose BattleWinLose { get; set; }
        public WuxiaBattleGrid GridGenerator { get; set; }
        public WuxiaBattleUnit UnitGenerator { get; set; }
        public BattleArea BattleArea { get; set; }
        public ElementTable ElementTable { get; set; }
        public bool InBattle { get; set; }
        public List<WuxiaCell> GetWalkPath(WuxiaCell from, WuxiaCell to, List<WuxiaCell> range, Faction faction)
        { throw new NotImplementedException(); }
        public bool CheckSkillUnit(WuxiaCell cell, SkillData skill, WuxiaUnit attacker)
        { throw new NotImplementedException(); }
        public void CretaeChangeElementEvent(WuxiaUnit unit, int element, SkillData skill)
        { throw new NotImplementedException(); }
        public void FacedToNearestEnemy(WuxiaUnit unit)
        { throw new NotImplementedException(); }
        public Task Process()
        { throw new NotImplementedException(); }
    }
}
