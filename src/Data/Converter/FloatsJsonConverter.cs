using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Reads a vector or colour from JSON, as an object of its named parts ({"x":1,"y":2}) or as the
    /// short text "1,2"; parts missing from the text take the type's defaults. The game writes none.
    /// </summary>
    public abstract class FloatsJsonConverter<T> : JsonConverter
    {
        private readonly string[] names;

        protected FloatsJsonConverter(params string[] names)
        {
            this.names = names;
        }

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

        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
