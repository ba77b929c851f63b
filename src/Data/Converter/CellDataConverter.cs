using System.Collections.Generic;
using FileHelpers;
using Newtonsoft.Json;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// The cells of a battle grid as a JSON array of CellData.
    /// </summary>
    public class CellDataConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            return JsonConvert.DeserializeObject<List<CellData>>(from);
        }
    }
}
