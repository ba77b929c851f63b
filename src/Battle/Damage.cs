namespace Fenratro.Battle
{
    public class Damage
    {
        public Damage(WuxiaUnit attacker, WuxiaUnit defender)
        {
        }
        public WuxiaUnit Defender { get; set; }
        public bool IsHeal { get; set; }
        public float Hit_Rate;
        public float Critical_Rate;
        public int final_damage;
        public float basic_damage;
        public float element_coefficient;
        public float skill_coefficient;
        public DamageDirection direction;
    }
}
