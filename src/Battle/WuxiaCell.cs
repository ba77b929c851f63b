using System;
using Fenratro.Hexagon;
using UnityEngine;

namespace Fenratro.Battle
{
    public class WuxiaCell : MonoBehaviour
    {
        public HexCoord Coord { get; set; }
        public WuxiaUnit Unit { get; set; }
        public void Mark(CellMarkType type)
        { throw new NotImplementedException(); }
        public void UnMark()
        { throw new NotImplementedException(); }
    }
}
