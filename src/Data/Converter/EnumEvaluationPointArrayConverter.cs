using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// One (value, description) group per slot in enum order; the description may hold commas.
    /// </summary>
    public class EnumEvaluationPointArrayConverter<T> : ConverterBase where T : struct, Enum
    {
        public override object StringToField(string from)
        {
            return CellText.ToEnumArray<T, EvaluationPointInfo>(CellText.Groups(from, 2), g => new EvaluationPointInfo { Value = CellText.Int(g[0]), Description = g[1] });
        }
    }
}
