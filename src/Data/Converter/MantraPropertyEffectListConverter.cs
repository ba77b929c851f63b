/*
 * Turns each CellText group of a cell into a MantraPropertyEffect and returns them as a list.
 * Parts are read by position: the level and top value are parsed as integers, and the battle
 * property and method as enum values.
 */
using System.Linq;
using Fenratro.Battle;
using Fenratro.Flow;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Groups of (level, battle property, method, value at the top level).
    /// </summary>
    public class MantraPropertyEffectListConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return CellText.Groups(from)
                .Select(g => new MantraPropertyEffect
                {
                    MantraLevel = CellText.Int(g[0]),
                    Property = CellText.Enum<BattleProperty>(g[1]),
                    Method = CellText.Enum<Method>(g[2]),
                    MaxValue = CellText.Int(g[3]),
                })
                .ToList();
        }
    }
}
