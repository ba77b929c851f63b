/*
 * Parses a comma list of enum names or numbers, in any case, into a List, dropping empty parts.
 */
using System;
using System.Linq;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    public class EnumListConverter<T> : ConverterBase where T : struct, Enum
    {
        public override object StringToField(string from)
        {
            return CellText.Parts(from).Where(s => s.Length > 0).Select(CellText.Enum<T>).ToList();
        }
    }
}
