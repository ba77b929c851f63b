using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    public class MantraPropertyEffectListConverter : ConverterBase
    {
        public override object StringToField(string from)
        { throw new NotImplementedException(); }
    }
}
