/*
 * Represents one trait effect and builds instances from split text fields. Create(type, from)
 * reads only the columns the given type needs: from[1] as a CharacterUpgradableProperty name,
 * from[2] as a float, and from[3] as an id. It never reads from[0]. ToText writes all four fields
 * back out as a bracketed tuple.
 */
using System;
using System.Globalization;
using System.Linq;
using FileHelpers;
using Fenratro.Data.Converter;

namespace Fenratro.Data {
    public class TraitEffect : ICustomEffect<TraitEffectType>
    {
        /// <summary>
        /// Type decides which of the fields below are filled in; the others keep their defaults.
        /// </summary>
        public TraitEffectType Type;

        // 角色升級屬性
        public CharacterUpgradableProperty Property;
        // 效果數值(正負百分比，1為增加100%)
        public float Value;

        // 技能ID 與 緩衝ID
        public string Id;


        public TraitEffect()
        {
        }

        public TraitEffect(TraitEffectType type)
        {
            this.Type = type;
        }

        /// <summary>
        /// This ignores the instance's own fields, so any instance can serve purely as a factory.
        /// </summary>
        public ICustomEffect<TraitEffectType> Create(TraitEffectType type)
        {
            return new TraitEffect(type);
        }

        public ICustomEffect<TraitEffectType> Create(TraitEffectType type, string[] from)
        {
            switch (type)
            {
                // 角色升級屬性最大化
                // 角色屬性提升
                case TraitEffectType.PropertyMaxLevel:
                case TraitEffectType.UpgradableProperty:
                    {
                        var effect = new TraitEffect();
                        effect.Type = type;
                        // Enum.Parse matches names case-sensitively and throws on an unknown name.
                        // A from array too short for the index being read throws
                        // IndexOutOfRangeException.
                        effect.Property = (CharacterUpgradableProperty)Enum.Parse(typeof(CharacterUpgradableProperty), from[1].Trim());
                        // Parsing uses the invariant culture, so "0.5" reads as one half on any
                        // system locale. By the field comment, that value means a 50% increase.
                        effect.Value = float.Parse(from[2].Trim(), CultureInfo.InvariantCulture);
                        return effect;
                    }

                // SkillQuicken ignores from[1]. In a four-column row, Value comes from column 2
                // and the skill id from column 3.
                case TraitEffectType.SkillQuicken:
                    {
                        var effect = new TraitEffect();
                        effect.Type = type;
                        effect.Value = float.Parse(from[2].Trim(), CultureInfo.InvariantCulture);
                        effect.Id = from[3].Trim();
                        return effect;
                    }

                case TraitEffectType.MantraQuicken:
                case TraitEffectType.WorkMoney:
                case TraitEffectType.StoreDiscount:
                    {
                        // These three types need only the numeric value; Property and Id keep
                        // their defaults.
                        var effect = new TraitEffect();
                        effect.Type = type;
                        effect.Value = float.Parse(from[2].Trim(), CultureInfo.InvariantCulture);
                        return effect;
                    }

                // 角色獲得buff
                case TraitEffectType.SelfBuffer:
                    {
                        // Only the buff id in from[3] is read, so Value stays 0.
                        var effect = new TraitEffect();
                        effect.Type = type;
                        effect.Id = from[3].Trim();
                        return effect;
                    }

                default:
                    // Any type not listed above yields null rather than an effect, and callers
                    // must handle that.
                    return null;
            }
        }

        public virtual string ToText()
        {
            // Interpolation formats Value with the current culture, not the invariant one used
            // when parsing. A null Id prints as an empty slot.
            return $"({Type.ToString()}, {Property}, {Value}, {Id})";
        }
    }
}
