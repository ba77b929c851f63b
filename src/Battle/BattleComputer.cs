using System;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Battle
{
    public class BattleComputer
    {
        public static BattleComputer Instantiate { get; }
        public void Initialize()
        { throw new NotImplementedException(); }
        public void AttachBattleComputerProperty(WuxiaUnit attacker, WuxiaUnit defender)
        { throw new NotImplementedException(); }
        public float Calculate_Skill_Coefficient(SkillData skill)
        { throw new NotImplementedException(); }
        public void Calculate_Heal_Point(Damage damage, SkillData skill)
        { throw new NotImplementedException(); }
        public DamageDirection ProcessTargetOrientation(Damage damage, Vector3 direction, Vector3 forward)
        { throw new NotImplementedException(); }
        public float Calculate_Basic_Damage(bool flag)
        { throw new NotImplementedException(); }
        public float Calculate_Basic_Dart_Damage(bool flag)
        { throw new NotImplementedException(); }
        public float Calculate_Hit_Rate(Damage damage)
        { throw new NotImplementedException(); }
        public float Calculate_Critical_Rate()
        { throw new NotImplementedException(); }
        public float ProcessElementTable(ElementTable table)
        { throw new NotImplementedException(); }
        public void Calculate_Final_Damage(Damage damage, SkillData skill)
        { throw new NotImplementedException(); }
    }
}
