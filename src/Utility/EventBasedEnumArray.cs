using System;

namespace Fenratro.Utility
{
    /// <summary>
    /// Enum array whose subclasses raise their own change events from the overridden indexers.
    /// </summary>
    public class EventBasedEnumArray<TEnum, TValue> : EnumArray<TEnum, TValue> where TEnum : struct, Enum
    {
    }
}
