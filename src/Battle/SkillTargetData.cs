using Fenratro.Data;

namespace Fenratro.Battle
{
    /// <summary>
    /// One way to use a skill: from moveCell, aimed at attackCell, with its score.
    /// </summary>
    public class SkillTargetData
    {
        public SkillData skill;
        public WuxiaCell moveCell;
        public WuxiaCell attackCell;
        public float score;
    }
}
