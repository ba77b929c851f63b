namespace Fenratro.Data
{
    /// <summary>
    /// A learned mantra. Each level gained runs the mantra's LevelUpRewards graph.
    /// </summary>
    public class MantraData : LevelData<Mantra>
    {
        protected override void OnLevelUp(int level)
        {
            Item?.LevelUpRewards?.GetValue();
        }
    }
}
