using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// One number per slot in enum order, an empty part being 0: "100, 20, 5".
    /// </summary>
    public class EnumIntArrayConverter<T> : ConverterBase where T : struct, Enum
    {
        public override object StringToField(string from)
        {
            return CellText.ToEnumArray<T, int>(CellText.Parts(from), s => s.Length == 0 ? 0 : CellText.Int(s));
        }
    }
}
