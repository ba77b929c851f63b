using System;
using System.Collections.Generic;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Battle
{
    /// <summary>
    /// Works out a skill's numbers for the attacker and defender attached to it. Rates are
    /// percentages within 0 and 100. A skill's damage formula (GameFormula) reads the attacker's
    /// battle properties by name, with Attack the hit's basic damage and Defense the defender's.
    /// </summary>
    public class BattleComputer
    {
        private const float CriticalFactor = 1.5f;

        /// <summary>
        /// Hit bonus and damage factor by DamageDirection (None, Front, Side, Back).
        /// </summary>
        private static readonly int[] directionHit = { 0, 0, 10, 20 };
        private static readonly float[] directionDamage = { 1f, 1f, 1.1f, 1.2f };

        private WuxiaUnit attacker;
        private WuxiaUnit defender;

        public static BattleComputer Instance { get; } = new BattleComputer();

        public void Initialize()
        {
            attacker = null;
            defender = null;
        }

        public void AttachBattleComputerProperty(WuxiaUnit attacker, WuxiaUnit defender)
        {
            this.attacker = attacker;
            this.defender = defender;
        }

        /// <summary>
        /// Each level of the skill above the first adds a tenth.
        /// </summary>
        public float Calculate_Skill_Coefficient(SkillData skill)
        {
            return 1f + 0.1f * (skill.Level - 1);
        }

        /// <summary>
        /// A heal always lands and never doubles: the formula (the attacker's Attack when the
        /// skill has none) times the skill coefficient, at least 1.
        /// </summary>
        public void Calculate_Heal_Point(Damage damage, SkillData skill)
        {
            damage.IsHeal = true;
            damage.Hit_Rate = 100f;
            damage.Critical_Rate = 0f;
            float heal = Formula(skill)?.Evaluate(Variables(attacker[BattleProperty.Attack])) ?? attacker[BattleProperty.Attack];
            damage.final_damage = Mathf.Max(1, Mathf.RoundToInt(heal * damage.skill_coefficient));
        }

        /// <summary>
        /// The side of the defender hit, from the angle between the attack's direction and the
        /// defender's facing: under 60 degrees the attacker is behind, over 120 in front.
        /// </summary>
        public DamageDirection ProcessTargetOrientation(Damage damage, Vector3 direction, Vector3 forward)
        {
            float angle = Vector3.Angle(direction, forward);
            damage.direction = angle < 60f ? DamageDirection.Back : angle > 120f ? DamageDirection.Front : DamageDirection.Side;
            return damage.direction;
        }

        /// <summary>
        /// The attacker's Attack, half again on a critical hit.
        /// </summary>
        public float Calculate_Basic_Damage(bool isCritical)
        {
            return attacker[BattleProperty.Attack] * (isCritical ? CriticalFactor : 1f);
        }

        /// <summary>
        /// A thrown weapon adds a tenth of the attacker's Hit to its Attack.
        /// </summary>
        public float Calculate_Basic_Dart_Damage(bool isCritical)
        {
            return (attacker[BattleProperty.Attack] + attacker[BattleProperty.Hit] / 10f) * (isCritical ? CriticalFactor : 1f);
        }

        public float Calculate_Hit_Rate(Damage damage)
        {
            return Mathf.Clamp(attacker[BattleProperty.Hit] - defender[BattleProperty.Dodge] + directionHit[(int)damage.direction], 0, 100);
        }

        public float Calculate_Critical_Rate()
        {
            return Mathf.Clamp(attacker[BattleProperty.Critical] - defender[BattleProperty.Parry], 0, 100);
        }

        public float ProcessElementTable(ElementTable table)
        {
            return table[attacker.Element, defender.Element];
        }

        /// <summary>
        /// The skill's formula on the basic damage (the basic damage less the defender's Defense
        /// when it has none), then the element, skill and direction coefficients, multiplied or
        /// added by the skill's Algorithm; at least 1.
        /// </summary>
        public void Calculate_Final_Damage(Damage damage, SkillData skill)
        {
            float value = Formula(skill)?.Evaluate(Variables((int)damage.basic_damage))
                ?? damage.basic_damage - defender[BattleProperty.Defense];
            float direction = directionDamage[(int)damage.direction];
            float factor = skill.Item.Algorithm == Algorithm.Addition
                ? 1f + (damage.element_coefficient - 1f) + (damage.skill_coefficient - 1f) + (direction - 1f)
                : damage.element_coefficient * damage.skill_coefficient * direction;
            damage.final_damage = Mathf.Max(1, Mathf.RoundToInt(value * factor));
        }

        private static GameFormula Formula(SkillData skill)
        {
            return skill.Item.DamageFormula ?? Game.Data.Get<GameFormula>(skill.Item.Damage);
        }

        private Dictionary<string, int> Variables(int attack)
        {
            var variables = new Dictionary<string, int>();
            foreach (BattleProperty property in Enum.GetValues(typeof(BattleProperty)))
                variables[property.ToString()] = attacker[property];
            variables[nameof(BattleProperty.Attack)] = attack;
            variables[nameof(BattleProperty.Defense)] = defender[BattleProperty.Defense];
            return variables;
        }
    }
}
