using FileHelpers;
using Newtonsoft.Json;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// The cell is the value as JSON.
    /// </summary>
    public class JsonConverter<T> : ConverterBase
    {
        public override object StringToField(string from)
        {
            return JsonConvert.DeserializeObject<T>(from);
        }
    }
}
