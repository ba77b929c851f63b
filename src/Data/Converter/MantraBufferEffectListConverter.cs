/*
 * Turns each CellText group of a cell into a MantraBufferEffect: part 0 is parsed as the integer
 * mantra level, and part 1 is kept as the buffer id.
 */
using System.Linq;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Groups of (level, buffer id).
    /// </summary>
    public class MantraBufferEffectListConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return CellText.Groups(from)
                .Select(g => new MantraBufferEffect { MantraLevel = CellText.Int(g[0]), BufferId = g[1] })
                .ToList();
        }
    }
}
