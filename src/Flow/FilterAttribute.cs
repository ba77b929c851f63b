/*
 * Marker attribute with no members and no constructor arguments.
 */
using System;

namespace Fenratro.Flow
{
    public class FilterAttribute : Attribute
    {
    }
}
