namespace Fenratro.Data
{
    /// <summary>
    /// A learned table entry (skill or mantra) with its level and experience, which move as an
    /// Upgradeable's do (its default costs) up to MaxLevel.
    /// </summary>
    public abstract class LevelData<T> : TableData<T> where T : Item
    {
        public const int MaxLevel = 10;

        public int Level = 1;
        public int Exp;

        /// <summary>
        /// Runs OnLevelUp once for each level gained.
        /// </summary>
        public void AddExp(int exp)
        {
            var upgradeable = new Upgradeable(Level, Exp, MaxLevel);
            int before = Level;
            upgradeable.AddExp(exp);
            Level = upgradeable.Level;
            Exp = upgradeable.Exp;
            for (int level = before + 1; level <= Level; level++)
                OnLevelUp(level);
        }

        protected virtual void OnLevelUp(int level)
        {
        }
    }
}
