using System.Linq;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Groups of (skill id, level[, column]); no column leaves the skill unequipped.
    /// </summary>
    public class CharacterSkillListConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return CellText.Groups(from)
                .Select(g => new CharacterSkill
                {
                    Id = g[0],
                    Level = CellText.Int(g[1]),
                    Column = g.Length > 2 ? CellText.Enum<SkillColumn>(g[2]) : SkillColumn.None,
                })
                .ToList();
        }
    }
}
