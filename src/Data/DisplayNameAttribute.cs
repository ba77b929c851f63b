/*
 * Attribute placed on table members, taking a display name argument.
 */
using System;

namespace Fenratro.Data
{
    public class DisplayNameAttribute : Attribute
    {
        public DisplayNameAttribute(string displayName)
        {
        }
    }
}
