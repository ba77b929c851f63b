/*
 * Checks the enemy's move on bt0001 once the player rests. After the battle starts, the test steps
 * frames for 1.5 seconds and finds the cell under the enemy's world position on each frame, which
 * traces the path the enemy walked. It then checks that the enemy ends on a cell of its move range
 * and is that cell's unit. Each step must move one hex, the starting cell must be left empty, and
 * the enemy must have ended its turn.
 */
using System.Collections.Generic;
using System.Linq;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Hexagon;
using UnityEngine;
using Xunit;
using static Fenratro.Tests.BattleSkillHost;

namespace Fenratro.Tests
{
    /// <summary>
    /// The enemy's turn after the player rests, on bt0001 (player at (-2,0) facing the enemy
    /// at (2,0)).
    /// </summary>
    public class BattleAITests
    {
        [Fact]
        public void TheMoveAIWalksTheEnemyStepByStepToACellOfItsRangeAndTheTurnGoesOn()
        {
            Start("bt0001");
            WuxiaUnit enemy = Fsm[Faction.Enemy][0];
            List<WuxiaCell> range = Fsm.BattleManager.GetMoveRange(enemy);
            var walked = new List<WuxiaCell> { enemy.Cell };

            Rest(Player);
            Assert.Equal("AIAction", State);
            // A cell is added only when it differs from the last one recorded, so frames spent on
            // the same cell, or between cells, give no duplicates. For a two-step walk the list is
            // [start, first, second].
            for (float t = 0; t < 1.5f; t += GameHost.Frame)
            {
                HostLoop.Step(GameHost.Frame);
                // Null when the enemy stands between cell centres. A null entry here would fail
                // the range check below.
                WuxiaCell at = Fsm.WuxiaCells.Values.FirstOrDefault(c => c.transform.position == enemy.transform.position);
                if (at != walked.Last())
                    walked.Add(at);
            }
            Assert.Contains(enemy.Cell, range);
            Assert.Equal((enemy.Cell, enemy), (walked.Last(), enemy.Cell.Unit));
            Assert.All(walked.Skip(1), cell => Assert.Contains(cell, range));
            // Zip pairs each cell after the start with the one before it, so a distance of 1
            // between every pair means no cell was skipped.
            Assert.All(walked.Skip(1).Zip(walked), step => Assert.Equal(1, HexCoord.Distance(step.First.Coord, step.Second.Coord)));
            Assert.Null(walked[0].Unit);
            Assert.True(enemy.IsEndUnit);
            Assert.NotEqual("AIAction", State);
        }
    }
}
