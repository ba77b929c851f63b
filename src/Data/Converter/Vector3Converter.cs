using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    public class Vector3Converter : ConverterBase
    {
        public override object StringToField(string from)
        { throw new NotImplementedException(); }
    }
}
