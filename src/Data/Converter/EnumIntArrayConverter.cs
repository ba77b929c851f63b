using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// One number per slot in enum order: "100, 20, 5".
    /// </summary>
    public class EnumIntArrayConverter<T> : ConverterBase where T : struct, Enum
    {
        public override object StringToField(string from)
        {
            return CellText.ToEnumArray<T, int>(CellText.Parts(from), CellText.Int);
        }
    }
}
