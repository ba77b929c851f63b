namespace Fenratro.Battle
{
    /// <summary>
    /// The numbers of one hit (or heal) of a skill on a defender. Rates are percentages.
    /// </summary>
    public class Damage
    {
        public Damage(WuxiaUnit attacker, WuxiaUnit defender)
        {
            Defender = defender;
        }

        public WuxiaUnit Defender { get; set; }
        public bool IsHeal { get; set; }
        public bool IsHit { get; set; }
        public bool IsCritical { get; set; }
        public float Hit_Rate;
        public float Critical_Rate;
        public int final_damage;
        public float basic_damage;
        public float element_coefficient;
        public float skill_coefficient;
        public DamageDirection direction;
    }
}
