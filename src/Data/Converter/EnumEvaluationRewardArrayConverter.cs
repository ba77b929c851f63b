using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// One (id, count) group per slot in enum order.
    /// </summary>
    public class EnumEvaluationRewardArrayConverter<T> : ConverterBase where T : struct, Enum
    {
        public override object StringToField(string from)
        {
            return CellText.ToEnumArray<T, EvaluationReward>(CellText.Groups(from), g => new EvaluationReward { Id = g[0], Count = CellText.Int(g[1]) });
        }
    }
}
