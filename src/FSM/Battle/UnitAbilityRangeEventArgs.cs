/*
 * Event arguments that pair a battle unit with a skill's data.
 */
using System;
using Fenratro.Battle;
using Fenratro.Data;

namespace Fenratro.FSM.Battle
{
    public class UnitAbilityRangeEventArgs : EventArgs
    {
        public WuxiaUnit selectedUnit;
        public SkillData skill;
    }
}
