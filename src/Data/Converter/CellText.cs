using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenratro.Utility;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// The plain cell forms of the tables: a list is comma separated ("a, b, c"); a list of records
    /// is a run of parenthesised groups ("(1, a)(2, b)"), each split at its commas; an enum array
    /// holds its slots in the enum's declaration order.
    /// </summary>
    public static class CellText
    {
        private static readonly Regex group = new Regex(@"\(([^()]*)\)");

        /// <summary>
        /// The trimmed parts, empty ones kept; count limits the split as string.Split does.
        /// </summary>
        public static string[] Parts(string text, int count = int.MaxValue)
        {
            return text.Split(',', count).Select(s => s.Trim()).ToArray();
        }

        public static List<string[]> Groups(string cell, int count = int.MaxValue)
        {
            return group.Matches(cell).Select(m => Parts(m.Groups[1].Value, count)).ToList();
        }

        public static int Int(string text) => int.Parse(text, CultureInfo.InvariantCulture);

        public static float Float(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        public static T Enum<T>(string text) where T : struct, System.Enum => System.Enum.Parse<T>(text.Trim(), true);

        /// <summary>
        /// Fills the slots in enum order; slots without a value keep their default.
        /// </summary>
        public static EnumArray<TEnum, TValue> ToEnumArray<TEnum, TValue>(IList<string> values, Func<string, TValue> parse)
            where TEnum : struct, System.Enum
        {
            var array = new EnumArray<TEnum, TValue>();
            for (int i = 0; i < array.Count && i < values.Count; i++)
                array[i] = parse(values[i]);
            return array;
        }

        public static EnumArray<TEnum, TValue> ToEnumArray<TEnum, TValue>(IList<string[]> groups, Func<string[], TValue> parse)
            where TEnum : struct, System.Enum
        {
            var array = new EnumArray<TEnum, TValue>();
            for (int i = 0; i < array.Count && i < groups.Count; i++)
                array[i] = parse(groups[i]);
            return array;
        }
    }
}
