using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// The cell is the Lua expression itself.
    /// </summary>
    public class FormulaConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return new Formula(from.Trim());
        }
    }
}
