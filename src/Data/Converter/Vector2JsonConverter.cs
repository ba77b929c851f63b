/*
 * JSON converter for Vector2 that names the x and y parts and builds the vector from two floats.
 */
using UnityEngine;

namespace Fenratro.Data.Converter
{
    public class Vector2JsonConverter : FloatsJsonConverter<Vector2>
    {
        public Vector2JsonConverter() : base("x", "y")
        {
        }

        protected override Vector2 FromFloats(float[] p) => new Vector2(p[0], p[1]);
    }
}
