using System.Linq;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Groups of (mantra id, level[, running]); the game reads no running flag.
    /// </summary>
    public class CharacterMantraListConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return CellText.Groups(from)
                .Select(g => new CharacterMantra { Id = g[0], Level = CellText.Int(g[1]) })
                .ToList();
        }
    }
}
