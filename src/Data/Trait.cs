/*
 * Defines a trait record with a name, description and remark, an initial-trait flag and a point
 * cost. It also holds two trait id lists, one for chain conditions and one for chain additions,
 * plus a list of TraitEffect entries. The id lists use StringListConverter, and the effects use
 * CustomEffectListConverter parameterised with TraitEffectType and TraitEffect, whose Create
 * methods build effects from split text. Every setter skips equal values and otherwise calls
 * OnPropertyChanged with the property's name.
 */
using System.Collections.Generic;
using System.Diagnostics;
using FileHelpers;
using Fenratro.Data.Converter;

namespace Fenratro.Data
{
    public class Trait : Item
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string name;
        [FieldOrder(10)]
        [DisplayName("名稱")]
        public string Name
        {
            get => name;
            set {
                if (string.Equals(name, value))
                    return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string description;
        [FieldOrder(20)]
        [DisplayName("描述")]
        public string Description
        {
            get => description;
            set {
                if (string.Equals(description, value))
                    return;
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Only Remark defaults to empty; Name and Description start null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string remark = string.Empty;
        [DisplayName("備註")]
        [FieldOrder(30)]
        public string Remark
        {
            get => remark;
            set {
                if (string.Equals(remark, value))
                    return;
                remark = value;
                OnPropertyChanged(nameof(Remark));
            }
        }

        /// <summary>
        /// A trait is not an initial one unless this column says otherwise.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isInitial = false;
        [FieldOrder(40)]
        [DisplayName("是否為初始特質")]
        public bool IsInitial
        {
            get => isInitial;
            set {
                if (isInitial == value)
                    return;
                isInitial = value;
                OnPropertyChanged(nameof(IsInitial));
            }
        }

        /// <summary>
        /// The point cost defaults to 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int point = 0;
        [FieldOrder(50)]
        [DisplayName("點數消耗")]
        public int Point
        {
            get => point;
            set {
                if (point == value)
                    return;
                point = value;
                OnPropertyChanged(nameof(Point));
            }
        }

        /// <summary>
        /// Unlike Adjustment's member lists, these lists are not initialised. They stay null until
        /// assigned, so callers must check for null before iterating.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<string> checkChainTraitList;
        [DisplayName("特質連鎖條件")]
        [FieldOrder(60)]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> CheckChainTraitList
        {
            get => checkChainTraitList;
            set {
                // This is a reference comparison, so changing the list's contents raises no
                // notification.
                if (checkChainTraitList == value)
                    return;
                checkChainTraitList = value;
                OnPropertyChanged(nameof(CheckChainTraitList));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<string> addChainTraitList;
        [DisplayName("特質連鎖添加")]
        [FieldOrder(70)]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> AddChainTraitList
        {
            get => addChainTraitList;
            set {
                if (addChainTraitList == value)
                    return;
                addChainTraitList = value;
                OnPropertyChanged(nameof(AddChainTraitList));
            }
        }

        /// <summary>
        /// Each element is one effect, and which of its fields carry meaning depends on its Type,
        /// as set in TraitEffect.Create.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<TraitEffect> traitEffects;
        [DisplayName("特質效果")]
        [FieldOrder(80)]
        [FieldConverter(typeof(CustomEffectListConverter<TraitEffectType, TraitEffect>))]
        public List<TraitEffect> TraitEffects
        {
            get => traitEffects;
            set {
                if (traitEffects == value)
                    return;
                traitEffects = value;
                OnPropertyChanged(nameof(TraitEffects));
            }
        }
    }
}
