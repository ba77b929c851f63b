namespace Fenratro.Data
{
    /// <summary>
    /// A learned skill; Column is the equipped column (None when not equipped). Each level gained
    /// runs the skill's Rewards graph.
    /// </summary>
    public class SkillData : LevelData<Skill>
    {
        public SkillColumn Column;

        protected override void OnLevelUp(int level)
        {
            Item?.Rewards?.GetValue();
        }
    }
}
