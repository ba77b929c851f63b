using System.Collections.Generic;

namespace Fenratro.Battle
{
    /// <summary>
    /// How a unit that the game plays picks its move and skill.
    /// </summary>
    public interface IBattleAI
    {
        WuxiaUnit Current { get; set; }

        /// <summary>
        /// The move (and skill) chosen from the cells the unit can walk to; null for none.
        /// </summary>
        AICheckInfo Evaluate(List<WuxiaCell> moveRange);

        /// <summary>
        /// Whether this AI can play the unit against these enemies.
        /// </summary>
        bool GetUseCondition(WuxiaUnit unit, List<WuxiaUnit> enemyList);
    }
}
