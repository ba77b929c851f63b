using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// One (min, max) group per slot in enum order.
    /// </summary>
    public class EnumScopeValueArrayConverter<T> : ConverterBase where T : struct, Enum
    {
        public override object StringToField(string from)
        {
            return CellText.ToEnumArray<T, ScopeValue>(CellText.Groups(from), g => new ScopeValue(CellText.Int(g[0]), CellText.Int(g[1])));
        }
    }
}
