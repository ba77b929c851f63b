/*
 * Adds no members, so it behaves exactly like EnumArray.
 */
using System;

namespace Fenratro.Utility
{
    public class NotifyPropertyChangedEnumArray<TEnum, TValue> : EnumArray<TEnum, TValue>
        where TEnum : struct, Enum
    {
    }
}
