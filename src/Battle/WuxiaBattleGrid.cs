using System;
using System.Collections.Generic;
using Fenratro.Hexagon;
using UnityEngine;

namespace Fenratro.Battle
{
    public class WuxiaBattleGrid : MonoBehaviour
    {
        public Dictionary<string, WuxiaCell> HexInfoList { get; set; }
        public List<WuxiaCell> GetLineRange(WuxiaCell cell, int minRange, int maxRange, bool canObstruction, HexDirtion direction)
        { throw new NotImplementedException(); }
        public List<WuxiaCell> GetRingRange(WuxiaCell cell, int minRange, int maxRange)
        { throw new NotImplementedException(); }
        public List<WuxiaCell> GetCone60Range(WuxiaCell from, WuxiaCell to, int range)
        { throw new NotImplementedException(); }
        public WuxiaCell GetNeighborByDir(WuxiaCell cell, int direction)
        { throw new NotImplementedException(); }
    }
}
