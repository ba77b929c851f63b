using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FileHelpers;

namespace Fenratro.Data
{
    /// <summary>
    /// Reads tab-separated rows the way FileHelpers' attributes describe them (FileHelpers' own
    /// engine cannot fill properties with explicit backing fields): the first line names the
    /// columns and is skipped; the columns are the row type's fields and properties with
    /// [FieldOrder], in that order, less the [FieldHidden] ones. A [FieldConverter] turns its cell
    /// into the value; other cells are plain text, numbers, bools or enum names. An empty cell
    /// leaves the member at its default.
    /// </summary>
    public static class TableReader
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static readonly PropertyInfo converterProperty = typeof(FieldConverterAttribute).GetProperty("Converter", Members);

        public static IEnumerable<T> Read<T>(string text) where T : Item
        {
            List<Column> columns = Columns(typeof(T));
            string[] lines = text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Trim().Length == 0)
                    continue;
                string[] cells = line.Split('\t');
                var row = (T)Activator.CreateInstance(typeof(T), true);
                for (int c = 0; c < columns.Count && c < cells.Length; c++)
                {
                    if (cells[c].Length > 0)
                        columns[c].Set(row, cells[c]);
                }
                yield return row;
            }
        }

        private static List<Column> Columns(Type type)
        {
            return type.GetMembers(Members)
                .Where(m => (m is FieldInfo || m is PropertyInfo) && m.IsDefined(typeof(FieldOrderAttribute), true) && !m.IsDefined(typeof(FieldHiddenAttribute), true))
                .OrderBy(m => m.GetCustomAttribute<FieldOrderAttribute>(true).Order)
                .Select(m => new Column(m))
                .ToList();
        }

        private class Column
        {
            private readonly MemberInfo member;
            private readonly Type type;
            private readonly ConverterBase converter;

            public Column(MemberInfo member)
            {
                this.member = member;
                type = member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;
                var attribute = member.GetCustomAttribute<FieldConverterAttribute>(true);
                if (attribute != null)
                    converter = (ConverterBase)converterProperty.GetValue(attribute);
            }

            public void Set(object row, string cell)
            {
                object value = Convert(cell);
                if (member is FieldInfo field)
                    field.SetValue(row, value);
                else
                    ((PropertyInfo)member).SetValue(row, value);
            }

            private object Convert(string cell)
            {
                if (converter != null)
                    return converter.StringToField(cell);
                if (type == typeof(string))
                    return cell;
                if (type.IsEnum)
                    return Enum.Parse(type, cell.Trim(), true);
                if (type == typeof(bool))
                    return cell.Trim() == "1" || (cell.Trim() != "0" && bool.Parse(cell.Trim()));
                return System.Convert.ChangeType(cell.Trim(), type, CultureInfo.InvariantCulture);
            }
        }
    }
}
