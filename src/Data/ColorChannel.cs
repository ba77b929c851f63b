/*
 * Holds three colour channels and an opacity. Each channel is white by default and is written to
 * JSON through ShortColorConverter, while the opacity starts at 0.
 */
using Fenratro.Data.Converter;
using Newtonsoft.Json;
using UnityEngine;

namespace Fenratro.Data
{
    public class ColorChannel
    {
        [JsonConverter(typeof(ShortColorConverter))]
        public Color Channel_1 { get; set; } = Color.white;

        [JsonConverter(typeof(ShortColorConverter))]
        public Color Channel_2 { get; set; } = Color.white;


        [JsonConverter(typeof(ShortColorConverter))]
        public Color Channel_3 { get; set; } = Color.white;

        public float Opacity { get; set; } = 0.0f;
    }
}
