using System.Linq;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Groups of (level, description); the description may hold commas.
    /// </summary>
    public class MantraEffectDescriptionListConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return CellText.Groups(from, 2)
                .Select(g => new MantraEffectDescription { MantraLevel = CellText.Int(g[0]), EffectDescription = g[1] })
                .ToList();
        }
    }
}
