/*
 * JSON converter for Vector3 that names the x, y and z parts and builds the vector from three
 * floats.
 */
using UnityEngine;

namespace Fenratro.Data.Converter
{
    public class Vector3JsonConverter : FloatsJsonConverter<Vector3>
    {
        public Vector3JsonConverter() : base("x", "y", "z")
        {
        }

        protected override Vector3 FromFloats(float[] p) => new Vector3(p[0], p[1], p[2]);
    }
}
