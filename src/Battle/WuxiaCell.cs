using Fenratro.Hexagon;
using UnityEngine;

namespace Fenratro.Battle
{
    /// <summary>
    /// One hex of the battle grid, keyed in the grid by its cube coordinates "x,y,z".
    /// </summary>
    public class WuxiaCell : MonoBehaviour
    {
        public HexCoord Coord { get; set; }
        public WuxiaUnit Unit { get; set; }
        public string Key { get; set; }
        public bool Walkable { get; set; } = true;

        /// <summary>
        /// The mark shown on the cell; null when it shows none.
        /// </summary>
        public CellMarkType? MarkType { get; private set; }

        public void Mark(CellMarkType type)
        {
            MarkType = type;
        }

        public void UnMark()
        {
            MarkType = null;
        }
    }
}
