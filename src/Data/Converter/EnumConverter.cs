using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// A member name (any case) or its number.
    /// </summary>
    public class EnumConverter<T> : ConverterBase where T : struct, Enum
    {
        public override object StringToField(string from)
        {
            return CellText.Enum<T>(from);
        }
    }
}
