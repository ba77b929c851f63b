using UnityEngine;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// "r,g,b[,a]" with parts from 0 to 1; alpha is 1 when left out.
    /// </summary>
    public class ShortColorConverter : FloatsJsonConverter<Color>
    {
        public ShortColorConverter() : base("r", "g", "b", "a")
        {
        }

        protected override float[] Defaults => new float[] { 0, 0, 0, 1 };

        protected override Color FromFloats(float[] p) => new Color(p[0], p[1], p[2], p[3]);
    }
}
