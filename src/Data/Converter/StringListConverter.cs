/*
 * Turns a cell into the list of its CellText parts, leaving out empty ones.
 */
using System.Linq;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    public class StringListConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return CellText.Parts(from).Where(s => s.Length > 0).ToList();
        }
    }
}
