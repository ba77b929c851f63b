/*
 * Attribute that labels a target with a description text, as on BattleEventToggle.
 */
using System;

namespace Fenratro.Flow
{
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description)
        {
        }
    }
}
