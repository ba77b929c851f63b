/*
 * Attribute labelling a node field, as on BattleEventToggle's Time and Turn.
 */
using System;

namespace Fenratro.Flow
{
    public class InputFieldAttribute : Attribute
    {
        public InputFieldAttribute(string label)
        {
        }
    }
}
