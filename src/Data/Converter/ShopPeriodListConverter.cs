/*
 * Turns each CellText group of a cell into a ShopPeriod. The group's two parts are parsed as
 * integer open and close rounds, and the periods are returned as a list.
 */
using System.Linq;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Groups of (open round, close round).
    /// </summary>
    public class ShopPeriodListConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return CellText.Groups(from)
                .Select(g => new ShopPeriod { OpenRound = CellText.Int(g[0]), CloseRound = CellText.Int(g[1]) })
                .ToList();
        }
    }
}
