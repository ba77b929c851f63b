using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// A vector or colour in JSON, written as an object of its named parts ({"x":1,"y":2}) or, in
    /// the short form, as the text "1,2". Either form is read back; parts missing from the text
    /// take the type's defaults.
    /// </summary>
    public abstract class FloatsJsonConverter<T> : JsonConverter
    {
        private readonly string[] names;
        private readonly bool shortForm;

        protected FloatsJsonConverter(bool shortForm, params string[] names)
        {
            this.shortForm = shortForm;
            this.names = names;
        }

        protected abstract float[] ToFloats(T value);

        protected abstract T FromFloats(float[] parts);

        protected virtual float[] Defaults => new float[names.Length];

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(T);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            float[] parts = Defaults;
            if (token.Type == JTokenType.String)
            {
                string[] texts = CellText.Parts((string)token);
                for (int i = 0; i < texts.Length && i < parts.Length; i++)
                    parts[i] = CellText.Float(texts[i]);
            }
            else
            {
                for (int i = 0; i < names.Length; i++)
                    parts[i] = token[names[i]]?.Value<float>() ?? parts[i];
            }
            return FromFloats(parts);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            float[] parts = ToFloats((T)value);
            if (shortForm)
            {
                writer.WriteValue(string.Join(",", parts.Select(f => f.ToString(CultureInfo.InvariantCulture))));
                return;
            }
            writer.WriteStartObject();
            for (int i = 0; i < names.Length; i++)
            {
                writer.WritePropertyName(names[i]);
                writer.WriteValue(parts[i]);
            }
            writer.WriteEndObject();
        }
    }
}
