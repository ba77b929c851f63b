using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    public class CustomEffectListConverter<TEnum, TEffect> : ConverterBase
    {
        public override object StringToField(string from)
        { throw new NotImplementedException(); }
    }
}
