using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    public class EnumIntArrayConverter<T> : ConverterBase
    {
        public override object StringToField(string from)
        { throw new NotImplementedException(); }
    }
}
