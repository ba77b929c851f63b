namespace Fenratro.Data
{
    /// <summary>
    /// A learned mantra; IsWork marks the running one. Each level gained runs the mantra's
    /// LevelUpRewards graph.
    /// </summary>
    public class MantraData : LevelData<Mantra>
    {
        public bool IsWork;

        protected override void OnLevelUp(int level)
        {
            Item?.LevelUpRewards?.GetValue();
        }
    }
}
