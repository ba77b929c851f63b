using System;
using System.Collections.Generic;

namespace Fenratro.Utility
{
    /// <summary>
    /// Fixed-size array with one slot per value of TEnum, reached by the enum value or by the
    /// slot's position (the enum's declaration order).
    /// </summary>
    public class EnumArray<TEnum, TValue> where TEnum : struct, Enum
    {
        private static readonly TEnum[] keys = (TEnum[])Enum.GetValues(typeof(TEnum));

        /// <summary>
        /// The enum's integer value of each slot.
        /// </summary>
        protected int[] indexToEnumMapping;
        protected TValue[] values;

        public EnumArray()
        {
            values = new TValue[keys.Length];
            indexToEnumMapping = new int[keys.Length];
            for (int i = 0; i < keys.Length; i++)
                indexToEnumMapping[i] = Convert.ToInt32(keys[i]);
        }

        public int Count => values.Length;

        public static IReadOnlyList<TEnum> Keys => keys;

        public virtual TValue this[int index]
        {
            get => values[index];
            set => values[index] = value;
        }

        public virtual TValue this[TEnum key]
        {
            get => values[IndexOf(key)];
            set => values[IndexOf(key)] = value;
        }

        protected int IndexOf(TEnum key)
        {
            int index = Array.IndexOf(keys, key);
            if (index < 0)
                throw new ArgumentOutOfRangeException(nameof(key), key, typeof(TEnum).Name);
            return index;
        }
    }
}
