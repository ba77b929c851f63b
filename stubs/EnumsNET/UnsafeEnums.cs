// Stand-in for Enums.NET 2.x's EnumsNET.Unsafe: hands on to Enums.NET 4.0.1.
using System;

namespace EnumsNET.Unsafe
{
    public static class UnsafeEnums
    {
        public static TEnum ToObject<TEnum>(int value) where TEnum : struct, Enum => Enums.ToObject<TEnum>(value);
    }
}
