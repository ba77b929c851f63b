/*
 * Axial hex math: cube distance, stepping to a neighbour, and picking the one of six directions
 * that points nearest another cell.
 */
using System;

namespace Fenratro.Hexagon
{
    /// <summary>
    /// Axial hex coordinate (q, r); the third cube coordinate is -q-r.
    /// </summary>
    public struct HexCoord
    {
        /// <summary>
        /// Offsets in HexDirtion order; Neighbor and Direction rely on index i matching enum value
        /// i.
        /// </summary>
        private static readonly HexCoord[] directions =
        {
            new HexCoord(1, 0), new HexCoord(1, -1), new HexCoord(0, -1),
            new HexCoord(-1, 0), new HexCoord(-1, 1), new HexCoord(0, 1),
        };

        public int q;
        public int r;

        public HexCoord(int q, int r)
        {
            this.q = q;
            this.r = r;
        }

        public int s => -q - r;

        public static int Distance(HexCoord a, HexCoord b)
        {
            // Half the sum of cube differences, e.g. (0,0) to (2,-1): (2+1+1)/2 = 2.
            return (Math.Abs(a.q - b.q) + Math.Abs(a.r - b.r) + Math.Abs(a.s - b.s)) / 2;
        }

        public HexCoord Neighbor(HexDirtion direction)
        {
            // Direction must be one of the six; all has no entry in this array.
            HexCoord d = directions[(int)direction];
            return new HexCoord(q + d.q, r + d.r);
        }

        /// <summary>
        /// The one of the six directions that points closest toward other; all for the same
        /// cell.
        /// </summary>
        public HexDirtion Direction(HexCoord other)
        {
            int dq = other.q - q, dr = other.r - r, ds = other.s - s;
            if (dq == 0 && dr == 0)
                return HexDirtion.all;
            HexDirtion best = HexDirtion.all;
            int bestDot = int.MinValue;
            for (int i = 0; i < directions.Length; i++)
            {
                HexCoord d = directions[i];
                // Cube dot product; the largest wins, and the strict > keeps the earlier index on
                // ties, e.g. toward (2,-1) from (0,0) right and upRight both score 3, so right is
                // returned.
                int dot = d.q * dq + d.r * dr + d.s * ds;
                if (dot > bestDot)
                {
                    bestDot = dot;
                    best = (HexDirtion)i;
                }
            }
            return best;
        }
    }
}
