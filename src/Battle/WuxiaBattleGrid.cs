using System;
using System.Collections.Generic;
using Fenratro.Data;
using Fenratro.Hexagon;
using UnityEngine;

namespace Fenratro.Battle
{
    /// <summary>
    /// The hex cells of a battle, made from a BattleGrid row, and the ranges on them.
    /// </summary>
    public class WuxiaBattleGrid : MonoBehaviour
    {
        private static readonly float Sqrt3 = Mathf.Sqrt(3f);

        public Dictionary<string, WuxiaCell> HexInfoList { get; set; } = new Dictionary<string, WuxiaCell>();

        public WuxiaCell this[HexCoord coord] =>
            HexInfoList.TryGetValue($"{coord.q},{coord.r},{coord.s}", out WuxiaCell cell) ? cell : null;

        /// <summary>
        /// One child cell per shown CellData, at its position or, when it has none, where its
        /// coordinate lies on a grid of unit hexes (r grows toward -z).
        /// </summary>
        public void Generate(BattleGrid grid)
        {
            HexInfoList = new Dictionary<string, WuxiaCell>();
            transform.position = grid.Position;
            transform.eulerAngles = grid.EulerAngles;
            foreach (CellData data in grid.AllCells)
            {
                if (!data.InActive)
                    continue;
                var coord = new HexCoord((int)data.Coord.x, (int)data.Coord.y);
                var go = new GameObject(data.GetKey());
                go.transform.SetParent(transform, false);
                go.transform.localPosition = data.Pos != Vector3.zero
                    ? data.Pos
                    : new Vector3(Sqrt3 * (coord.q + coord.r / 2f), 0f, -1.5f * coord.r);
                var cell = go.AddComponent<WuxiaCell>();
                cell.Coord = coord;
                cell.Key = data.GetKey();
                cell.Walkable = data.Walkable;
                HexInfoList[cell.Key] = cell;
            }
        }

        /// <summary>
        /// Cells on the straight lines from cell (one direction or all six), minRange to maxRange
        /// away. A line ends at the grid's edge; when it can be obstructed it also ends before an
        /// unwalkable cell and at the first cell holding a unit.
        /// </summary>
        public List<WuxiaCell> GetLineRange(WuxiaCell cell, int minRange, int maxRange, bool canObstruction, HexDirtion direction)
        {
            var result = new List<WuxiaCell>();
            if (minRange <= 0)
                result.Add(cell);
            for (int d = 0; d < 6; d++)
            {
                if (direction != HexDirtion.all && (int)direction != d)
                    continue;
                HexCoord coord = cell.Coord;
                for (int i = 1; i <= maxRange; i++)
                {
                    coord = coord.Neighbor((HexDirtion)d);
                    WuxiaCell next = this[coord];
                    if (next == null || (canObstruction && !next.Walkable))
                        break;
                    if (i >= minRange)
                        result.Add(next);
                    if (canObstruction && next.Unit != null)
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Every cell minRange to maxRange away from cell.
        /// </summary>
        public List<WuxiaCell> GetRingRange(WuxiaCell cell, int minRange, int maxRange)
        {
            var result = new List<WuxiaCell>();
            foreach (WuxiaCell c in HexInfoList.Values)
            {
                int distance = HexCoord.Distance(cell.Coord, c.Coord);
                if (distance >= minRange && distance <= maxRange)
                    result.Add(c);
            }
            return result;
        }

        /// <summary>
        /// The cells 1 to range away from from that lie within 30 degrees of the line toward to.
        /// </summary>
        public List<WuxiaCell> GetCone60Range(WuxiaCell from, WuxiaCell to, int range)
        {
            var result = new List<WuxiaCell>();
            (double x, double y) aim = Planar(from.Coord, to.Coord);
            if (aim.x == 0 && aim.y == 0)
                return result;
            double aimLength = Math.Sqrt(aim.x * aim.x + aim.y * aim.y);
            foreach (WuxiaCell c in HexInfoList.Values)
            {
                int distance = HexCoord.Distance(from.Coord, c.Coord);
                if (distance < 1 || distance > range)
                    continue;
                (double x, double y) v = Planar(from.Coord, c.Coord);
                double cos = (v.x * aim.x + v.y * aim.y) / (Math.Sqrt(v.x * v.x + v.y * v.y) * aimLength);
                if (cos >= Math.Cos(Math.PI / 6) - 1e-9)
                    result.Add(c);
            }
            return result;
        }

        public WuxiaCell GetNeighborByDir(WuxiaCell cell, int direction)
        {
            return cell == null ? null : this[cell.Coord.Neighbor((HexDirtion)(direction % 6))];
        }

        private static (double, double) Planar(HexCoord from, HexCoord to)
        {
            int dq = to.q - from.q, dr = to.r - from.r;
            return (dq + dr / 2.0, dr * Math.Sqrt(3) / 2.0);
        }
    }
}
