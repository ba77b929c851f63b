using System.Linq;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Groups of (type, property, value) as NurturanceReward.ToText writes them: "(2,0,100)".
    /// </summary>
    public class NurturanceRewardConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return CellText.Groups(from)
                .Select(g => NurturanceReward.Get(CellText.Enum<NurturanceRewardType>(g[0]), CellText.Int(g[1]), CellText.Int(g[2])))
                .Where(r => r != null)
                .ToList();
        }
    }
}
