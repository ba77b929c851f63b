using System.Collections.Generic;
using Fenratro.Data;
using Fenratro.Hexagon;
using UnityEngine;

namespace Fenratro.Battle
{
    /// <summary>
    /// Holds a battle: its area, grid, units and win/lose nodes.
    /// </summary>
    public partial class WuxiaBattleManager : MonoBehaviour
    {
        public WuxiaBattleWinLose BattleWinLose { get; set; }
        public WuxiaBattleGrid GridGenerator { get; set; }
        public WuxiaBattleUnit UnitGenerator { get; set; }
        public BattleArea BattleArea { get; set; }
        public ElementTable ElementTable { get; set; }
        public bool InBattle { get; set; }

        /// <summary>
        /// Builds the area's battle on the grid row.
        /// </summary>
        public void Initialize(BattleArea area, BattleGrid grid)
        {
            BattleArea = area;
            GridGenerator.Generate(grid);
            UnitGenerator.Generate(area.GetUnits(), GridGenerator);
            BattleWinLose = new WuxiaBattleWinLose(UnitGenerator)
            {
                Win = area.GetWinNodes(),
                Lose = area.GetLoseNodes(),
            };
            ElementTable = new ElementTable();
            InBattle = true;
        }

        /// <summary>
        /// The empty cells the unit can walk to, up to its Move steps, over walkable cells and
        /// through its friends but not its enemies.
        /// </summary>
        public List<WuxiaCell> GetMoveRange(WuxiaUnit unit)
        {
            var result = new List<WuxiaCell>();
            var reached = new HashSet<WuxiaCell> { unit.Cell };
            var frontier = new List<WuxiaCell> { unit.Cell };
            for (int step = 0; step < unit[BattleProperty.Move]; step++)
            {
                var next = new List<WuxiaCell>();
                foreach (WuxiaCell cell in frontier)
                {
                    foreach (WuxiaCell neighbor in Neighbors(cell))
                    {
                        if (!CanPass(neighbor, unit.faction) || !reached.Add(neighbor))
                            continue;
                        next.Add(neighbor);
                        if (neighbor.Unit == null)
                            result.Add(neighbor);
                    }
                }
                frontier = next;
            }
            return result;
        }

        /// <summary>
        /// The shortest walk from from to to through the range's cells and past friends, to first
        /// and from's neighbour last (from left out); empty when to cannot be reached.
        /// </summary>
        public List<WuxiaCell> GetWalkPath(WuxiaCell from, WuxiaCell to, List<WuxiaCell> range, Faction faction)
        {
            var allowed = new HashSet<WuxiaCell>(range) { to };
            var cameFrom = new Dictionary<WuxiaCell, WuxiaCell> { [from] = null };
            var queue = new Queue<WuxiaCell>();
            queue.Enqueue(from);
            while (queue.Count > 0 && !cameFrom.ContainsKey(to))
            {
                WuxiaCell cell = queue.Dequeue();
                foreach (WuxiaCell neighbor in Neighbors(cell))
                {
                    if ((allowed.Contains(neighbor) || neighbor.Unit != null) && CanPass(neighbor, faction) && !cameFrom.ContainsKey(neighbor))
                    {
                        cameFrom[neighbor] = cell;
                        queue.Enqueue(neighbor);
                    }
                }
            }
            var path = new List<WuxiaCell>();
            if (!cameFrom.ContainsKey(to))
                return path;
            for (WuxiaCell cell = to; cell != from; cell = cameFrom[cell])
                path.Add(cell);
            return path;
        }

        /// <summary>
        /// Turns the unit toward the nearest of its enemies, if it has any.
        /// </summary>
        public void FacedToNearestEnemy(WuxiaUnit unit)
        {
            WuxiaUnit nearest = null;
            int nearestDistance = int.MaxValue;
            foreach (WuxiaUnit other in UnitGenerator.WuxiaUnits)
            {
                if (!unit.IsEnemy(other.faction))
                    continue;
                int distance = HexCoord.Distance(unit.Cell.Coord, other.Cell.Coord);
                if (distance < nearestDistance)
                {
                    nearest = other;
                    nearestDistance = distance;
                }
            }
            if (nearest != null)
                unit.FaceTo(nearest.transform.position);
        }

        private IEnumerable<WuxiaCell> Neighbors(WuxiaCell cell)
        {
            for (int d = 0; d < 6; d++)
            {
                WuxiaCell neighbor = GridGenerator.GetNeighborByDir(cell, d);
                if (neighbor != null)
                    yield return neighbor;
            }
        }

        private static bool CanPass(WuxiaCell cell, Faction faction)
        {
            return cell.Walkable && (cell.Unit == null || !cell.Unit.IsEnemy(faction));
        }
    }
}
