/*
 * Empty attribute class with no members, carrying no data of its own.
 */
using System;

namespace Fenratro.Utility
{
    public class ButtonAttribute : Attribute
    {
    }
}
