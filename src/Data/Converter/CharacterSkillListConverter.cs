using System;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    public class CharacterSkillListConverter : ConverterBase
    {
        public override object StringToField(string from)
        { throw new NotImplementedException(); }
    }
}
