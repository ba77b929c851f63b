/*
 * Bundles a skill with its attack cell, the move's end cell and a path of cells.
 */
using System.Collections.Generic;
using Fenratro.Data;

namespace Fenratro.Battle
{
    public class AICheckInfo
    {
        public SkillData skill;
        public WuxiaCell attackCell;
        public WuxiaCell moveEnd;
        public List<WuxiaCell> path;
    }
}
