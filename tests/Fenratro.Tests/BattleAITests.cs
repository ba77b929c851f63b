using System.Collections.Generic;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Hexagon;
using Xunit;
using static Fenratro.Tests.BattleSkillHost;

namespace Fenratro.Tests
{
    /// <summary>
    /// B5: the enemy's turn after the player rests, on bt0001 (player at (-2,0) facing the enemy
    /// at (2,0)) and bt0004 (the same, with the enemy's exits at (-2,2) and (0,-2)).
    /// </summary>
    public class BattleAITests
    {
        private static WuxiaUnit Enemy => Fsm[Faction.Enemy][0];

        [Fact]
        public void WithoutSkillsTheMoveAIWalksToACellOfItsRange()
        {
            Start("bt0001");
            WuxiaUnit enemy = Enemy;
            enemy.info.Skill.Clear();
            List<WuxiaCell> range = Fsm.BattleManager.GetMoveRange(enemy);
            WuxiaCell start = enemy.Cell;

            Rest(Player);
            Assert.Equal("AIAction", State);
            GameHost.Run(1.5f);
            Assert.Contains(enemy.Cell, range);
            Assert.Same(enemy, enemy.Cell.Unit);
            Assert.Null(start.Unit);
            Assert.Equal(enemy.Cell.transform.position, enemy.transform.position);
            Assert.True(enemy.IsEndUnit);
        }

        [Fact]
        public void TheSkillAIWalksIntoReachAndStrikesFromTheFoesSide()
        {
            Start("bt0001");
            WuxiaUnit enemy = Enemy;
            enemy[BattleProperty.Move] = 6;
            enemy[BattleProperty.Hit] = 200;
            int hp = Player.HP;

            Rest(Player);
            GameHost.Run(2.5f);
            Assert.Contains((enemy.Cell.Coord.q, enemy.Cell.Coord.r), new[] { (-1, -1), (-2, 1) });
            Assert.True(Player.HP < hp);
        }

        [Fact]
        public void AnEscapingEnemyHeadsForTheFirstOfItsNearestExits()
        {
            Start("bt0004");
            WuxiaUnit enemy = Enemy;

            Rest(Player);
            GameHost.Run(1.5f);
            Assert.Equal(1, HexCoord.Distance(enemy.Cell.Coord, new HexCoord(-2, 2)));
            Assert.Equal(Player.info.HP, Player.HP);
        }
    }
}
