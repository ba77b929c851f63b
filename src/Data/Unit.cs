/*
 * Defines a character's tab-delimited data record and the two small entry types it keeps in lists.
 * CharacterSkill and CharacterMantra are plain serializable holders with no change notification,
 * and each of their lists is parsed from one column by the named converter. CharacterInfo mixes
 * public fields, whose assignment raises no notification, with properties whose setters skip equal
 * values and otherwise call OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using FileHelpers;
using Fenratro.Data.Converter;
using Fenratro.Utility;

namespace Fenratro.Data
{
    /// <summary>
    /// 角色技能
    /// </summary>
    [Serializable]
    public class CharacterSkill
    {
        /// <summary>
        /// 裝備的欄位
        /// </summary>
        [DisplayName("裝備的欄位")]
        public SkillColumn Column { get; set; }

        /// <summary>
        /// 技能編號
        /// </summary>
        [DisplayName("技能編號")]
        public string Id { get; set; }

        /// <summary>
        /// 目前等級
        /// </summary>
        [DisplayName("目前等級")]
        public int Level { get; set; }
    }

    /// <summary>
    /// IsWork is a public field while Id and Level are auto-properties, so code that walks only
    /// properties, or only fields, sees a different subset of this class.
    /// </summary>
    [Serializable]
    public class CharacterMantra
    {
        /// <summary>
        /// 心法編號
        /// </summary>
        [DisplayName("心法編號")]
        public string Id { get; set; }

        /// <summary>
        /// 目前等級
        /// </summary>        
        [DisplayName("目前等級")]
        public int Level { get; set; }

        /// <summary>
        /// 是否運行
        /// </summary>
        [DisplayName("是否運行")]
        public bool IsWork;
    }

    /// <summary>
    /// 角色資訊
    /// </summary>
    [Serializable]
    [DelimitedRecord("\t")]
    public class CharacterInfo : Item
    {
        /// <summary>
        /// 等級
        /// </summary>
        [DisplayName("等級")]
        [FieldOrder(100)]
        public int Level = 1;

        /// <summary>
        /// 功體
        /// </summary>
        [DisplayName("功體")]
        [FieldOrder(110)]
        [FieldConverter(typeof(EnumConverter<Element>))]
        public Element Element = Element.None;

        /// <summary>
        /// 可轉功體
        /// </summary>
        [FieldOrder(120)]
        [DisplayName("是否可轉功體")]
        public bool CanChangeElement = false;

        /// <summary>
        /// 備註
        /// </summary>
        [DisplayName("備註")]
        [FieldOrder(50)]
        public string Remark;

        /// <summary>
        /// Level, Element, CanChangeElement and Remark above are public fields, so assigning them
        /// raises no OnPropertyChanged, unlike the properties from here on. Among the members
        /// declared in this class, column order follows FieldOrder: Remark (50) sorts before Level
        /// (100), Element (110), CanChangeElement (120) and then Equip (200).
        /// </summary>
        private EnumArray<EquipType, string> equip;
        /// <summary>
        /// 裝備欄位
        /// </summary>   
        [DisplayName("裝備欄位")]
        [FieldOrder(200)]
        [FieldConverter(typeof(EnumStringArrayConverter<EquipType>))]
        public EnumArray<EquipType, string> Equip
        {
            get => equip;

            set
            {
                // Changing an element inside the current EnumArray does not go through this
                // setter, so it raises no notification here.
                if (equip == value) return;
                equip = value;
                OnPropertyChanged(nameof(Equip));
            }
        }

        /// <summary>
        /// Property holds one int per CharacterProperty member, and UpgradeableProperty below holds
        /// one int per CharacterUpgradableProperty member; EnumIntArrayConverter parses both.
        /// </summary>
        private EnumArray<CharacterProperty, int> property;
        /// <summary>
        /// 人物屬性
        /// </summary>
        [DisplayName("人物屬性")]
        [FieldOrder(300)]
        [FieldConverter(typeof(EnumIntArrayConverter<CharacterProperty>))]
        public EnumArray<CharacterProperty, int> Property
        {
            get => property;

            set
            {
                if (property == value) return;
                property = value;
                OnPropertyChanged(nameof(Property));
            }
        }

        private EnumArray<CharacterUpgradableProperty, int> upgradeableProperty;
        /// <summary>
        /// 可升級屬性
        /// </summary>
        [DisplayName("可升級屬性")]
        [FieldOrder(400)]
        [FieldConverter(typeof(EnumIntArrayConverter<CharacterUpgradableProperty>))]
        public EnumArray<CharacterUpgradableProperty, int> UpgradeableProperty
        {
            get => upgradeableProperty;

            set
            {
                if (upgradeableProperty == value) return;
                upgradeableProperty = value;
                OnPropertyChanged(nameof(UpgradeableProperty));
            }
        }

        /// <summary>
        /// GrowProperty pairs each upgradable property with a ScopeValue instead of a single number
        /// and is parsed by EnumScopeValueArrayConverter. GrowthFactor is a separate scalar that
        /// starts at 1.
        /// </summary>
        private EnumArray<CharacterUpgradableProperty, ScopeValue> growProperty;
        /// <summary>
        /// 成長屬性
        /// </summary>   
        [DisplayName("人物成長屬性")]
        [FieldOrder(500)]
        [FieldConverter(typeof(EnumScopeValueArrayConverter<CharacterUpgradableProperty>))]
        public EnumArray<CharacterUpgradableProperty, ScopeValue> GrowProperty
        {
            get => growProperty;

            set
            {
                if (growProperty == value) return;
                growProperty = value;
                OnPropertyChanged(nameof(GrowProperty));
            }
        }

        private float growthFactor = 1f;
        [DisplayName("人物成長因子")]
        [FieldOrder(550)]
        public float GrowthFactor
        {
            get => growthFactor;

            set
            {
                // The float comparison is exact: assigning 1f over 1f returns early, while any
                // other value, NaN included, is stored and notified.
                if (growthFactor == value) return;
                growthFactor = value;
                OnPropertyChanged(nameof(GrowthFactor));
            }
        }

        /// <summary>
        /// Talents is a list of strings converted by StringListConverter. Like Skills and Mantras,
        /// its setter compares list references, so editing the list in place raises no
        /// notification.
        /// </summary>
        private List<string> talents;
        /// <summary>
        /// 天賦列表
        /// </summary>      
        [DisplayName("人物天賦列表")]
        [FieldOrder(600)]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> Talents
        {
            get => talents;

            set
            {
                if (talents == value) return;
                talents = value;
                OnPropertyChanged(nameof(Talents));
            }
        }

        /// <summary>
        /// Each CharacterSkill entry records a column, an Id and a Level. The whole list lives in
        /// one column converted by CharacterSkillListConverter.
        /// </summary>
        private List<CharacterSkill> skills;
        /// <summary>
        /// 已學招式列表
        /// </summary>
        [DisplayName("已學招式列表")]
        [FieldOrder(700)]
        [FieldConverter(typeof(CharacterSkillListConverter))]
        public List<CharacterSkill> Skills
        {
            get => skills;

            set
            {
                if (skills == value) return;
                skills = value;
                OnPropertyChanged(nameof(Skills));
            }
        }

        /// <summary>
        /// Each entry holds an Id string, a Level and an IsWork flag, and
        /// CharacterMantraListConverter converts the whole list from one column.
        /// </summary>
        private List<CharacterMantra> mantras;
        /// <summary>
        /// 已學心法列表
        /// </summary>   
        [DisplayName("已學心法列表")]
        [FieldOrder(710)]
        [FieldConverter(typeof(CharacterMantraListConverter))]
        public List<CharacterMantra> Mantras
        {
            get => mantras;

            set
            {
                if (mantras == value) return;
                mantras = value;
                OnPropertyChanged(nameof(Mantras));
            }
        }

        private string special;
        /// <summary>
        /// 特殊技能
        /// </summary>
        [DisplayName("特殊技能")]
        [FieldOrder(720)]
        public string Special
        {
            get => special;
            set
            {
                // Ordinal comparison means that null over null, or the same text, returns early
                // without notifying.
                if (string.Equals(special, value, StringComparison.Ordinal)) return;
                special = value;
                OnPropertyChanged(nameof(Special));
            }
        }
    }
}
