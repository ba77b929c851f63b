using UnityEngine;

namespace Fenratro.Data.Converter
{
    public class Vector2JsonConverter : FloatsJsonConverter<Vector2>
    {
        public Vector2JsonConverter() : base(false, "x", "y")
        {
        }

        protected override float[] ToFloats(Vector2 v) => new[] { v.x, v.y };

        protected override Vector2 FromFloats(float[] p) => new Vector2(p[0], p[1]);
    }
}
