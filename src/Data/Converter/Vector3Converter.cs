/*
 * Parses a table cell into a Vector3 from its first three CellText parts, read as floats; any
 * further parts are ignored.
 */
using FileHelpers;
using UnityEngine;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// "x, y, z".
    /// </summary>
    public class Vector3Converter : ConverterBase
    {
        public override object StringToField(string from)
        {
            string[] p = CellText.Parts(from);
            return new Vector3(CellText.Float(p[0]), CellText.Float(p[1]), CellText.Float(p[2]));
        }
    }
}
