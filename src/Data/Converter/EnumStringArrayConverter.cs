using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// One text per slot in enum order; an empty part leaves its slot empty: "it0001, , it0003".
    /// </summary>
    public class EnumStringArrayConverter<T> : ConverterBase where T : struct, Enum
    {
        public override object StringToField(string from)
        {
            return CellText.ToEnumArray<T, string>(CellText.Parts(from), s => s);
        }
    }
}
