using System;
using System.Linq;
using FileHelpers;

namespace Fenratro.Data.Converter
{
    /// <summary>
    /// Effects as groups whose first part names the effect type: "(Hp, 50, Add, false)(Mp, 20, Add,
    /// false)". The effect type builds each one from all the group parts; unknown types are dropped.
    /// </summary>
    public class CustomEffectListConverter<TEnum, TEffect> : ConverterBase
        where TEnum : struct, Enum
        where TEffect : class, ICustomEffect<TEnum>, new()
    {
        public override object StringToField(string from)
        {
            var factory = new TEffect();
            return CellText.Groups(from)
                .Select(g => factory.Create(CellText.Enum<TEnum>(g[0]), g) as TEffect)
                .Where(e => e != null)
                .ToList();
        }
    }
}
