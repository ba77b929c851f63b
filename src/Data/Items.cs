/*
 * Defines the data model for props (usable items) and their use effects. Props holds one parsed
 * column per property. Its setters return early on an unchanged value and otherwise raise
 * OnPropertyChanged; the exception is the public CanUseID field, which has no setter. The
 * PropsEffect column is converted into a list of PropsEffect subclasses. PropsEffect acts both as
 * the base effect, whose virtual attach, detach and text methods do nothing and return true or
 * empty, and as a factory: its Create methods map a PropsEffectType to a subclass, built either
 * from split string arguments or blank. Each subclass overrides only the hooks it needs, such as
 * changing character properties, upgrade exp, favorability or skills.
 */
using FileHelpers;
using Fenratro.Data.Converter;
using Fenratro.Flow;
using Fenratro.Resource;
using System.Collections.Generic;
using UnityEngine;

namespace Fenratro.Data
{
    /// <summary>
    /// Implements IAfterItemParse with an empty virtual hook, so subclasses can add post-parse work
    /// by overriding it.
    /// </summary>
    public class Props : Item, IAfterItemParse
    {
        private string m_Name;

        private string m_remark = string.Empty;

        private string m_Description;

        private PropsType m_PropsType;

        /// <summary>
        /// Defaults to PropsCategory.Fist whenever PropsCategory is never assigned.
        /// </summary>
        private PropsCategory m_PropsCategory = PropsCategory.Fist;

        private string m_Model;

        /// <summary>
        /// Holds the icon as a plain name string; unlike Book, no sprite is loaded from it in this
        /// class.
        /// </summary>
        private string m_Icon;

        private int m_Price;

        private PropsUseTime m_UseTime;

        private bool m_CanDeals;

        private bool m_IsShow;

        /// <summary>
        /// Starts null until a list is assigned, like the other list properties here.
        /// </summary>
        private List<string> m_BuffList;

		private BaseFlowGraph m_Condition;
		
        private string m_ConditionDescription;

		private List<PropsEffect> m_PropsEffect;

        private string m_PropsEffectDescription;
        
        [DisplayName("物品名稱")]
        [FieldOrder(10)]
        public string Name
        {
            get { return m_Name; }
            set
            {
                // Early return on an unchanged value avoids notifications for no-op assignments;
                // the setters below repeat this.
                if (m_Name == value)
                {
                    return;
                }

                m_Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [FieldOrder(15)]
        [DisplayName("備註")]
        public string Remark
        {
            get { return m_remark; }
            set
            {
                if (m_remark == value)
                {
                    return;
                }

                m_remark = value;
                OnPropertyChanged(nameof(Remark));
            }
        }

        [DisplayName("描述")]
        [FieldOrder(20)]
        public string Description
        {
            get { return m_Description; }
            set
            {
                if (m_Description == value)
                {
                    return;
                }

                m_Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Parsed by EnumConverter for PropsType and marked with the Flow Filter attribute.
        /// </summary>
        [DisplayName("大分類")]
        [FieldOrder(30)]
        [Flow.Filter]
		[FieldConverter(typeof(EnumConverter<PropsType>))]
		public PropsType PropsType
        {
            get { return m_PropsType; }
            set
            {
                if (m_PropsType == value)
                {
                    return;
                }

                m_PropsType = value;
                OnPropertyChanged(nameof(PropsType));
            }
        }

        [FieldOrder(40)]
        [DisplayName("小分類")]
		[FieldConverter(typeof(EnumConverter<PropsCategory>))]
		public PropsCategory PropsCategory
        {
            get { return m_PropsCategory; }
            set
            {
                if (m_PropsCategory == value)
                {
                    return;
                }

                m_PropsCategory = value;
                OnPropertyChanged(nameof(PropsCategory));
            }
        }

        [DisplayName("模型")]
        [FieldOrder(50)]
        public string Model
        {
            get { return m_Model; }
            set
            {
                if (m_Model == value)
                {
                    return;
                }

                m_Model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        [FieldOrder(60)]
        [DisplayName("圖示")]
        public string Icon
        {
            get { return m_Icon; }
            set
            {
                if (m_Icon == value)
                {
                    return;
                }

                m_Icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        [DisplayName("價格")]
        [FieldOrder(70)]
        public int Price
        {
            get { return m_Price; }
            set
            {
                if (m_Price == value)
                {
                    return;
                }

                m_Price = value;
                OnPropertyChanged(nameof(Price));
            }
        }

        [FieldConverter(typeof(EnumConverter<PropsUseTime>))]
        [FieldOrder(80)]
        [DisplayName("使用時機")]
        public PropsUseTime UseTime
        {
            get { return m_UseTime; }
            set
            {
                if (m_UseTime == value)
                {
                    return;
                }

                m_UseTime = value;
                OnPropertyChanged(nameof(UseTime));
            }
        }

        [FieldOrder(90)]
        [DisplayName("是否可以買賣")]
        public bool CanDeals
        {
            get { return m_CanDeals; }
            set
            {
                if (m_CanDeals == value)
                {
                    return;
                }

                m_CanDeals = value;
                OnPropertyChanged(nameof(CanDeals));
            }
        }

        [DisplayName("是否要顯示在背包")]
        [FieldOrder(95)]
        public bool IsShow
        {
            get { return m_IsShow; }
            set
            {
                if (m_IsShow == value)
                {
                    return;
                }

                m_IsShow = value;
                OnPropertyChanged(nameof(IsShow));
            }
        }

        [DisplayName("附加狀態(裝備者本身)")]
        [FieldOrder(100)]
		[FieldConverter(typeof(StringListConverter))]
        public List<string> BuffList
        {
            get { return m_BuffList; }
            set
            {
                // Reference comparison: a new list with the same entries still notifies, while
                // in-place edits to the current list do not.
                if (m_BuffList == value)
                {
                    return;
                }

                m_BuffList = value;
                OnPropertyChanged(nameof(BuffList));
            }
        }
		
		[FieldOrder(110)]
		[DisplayName("使用條件")]
		[FieldConverter(typeof(BaseFlowGraphConverter))]
		public BaseFlowGraph Condition
        {
            get { return m_Condition; }
            set
            {
                if (m_Condition == value)
                {
                    return;
                }

                m_Condition = value;
                OnPropertyChanged(nameof(Condition));
            }
        }

		[DisplayName("使用條件描述")]
		[FieldOrder(115)]
        public string ConditionDescription
        {
            get { return m_ConditionDescription; }
            set
            {
                if (m_ConditionDescription == value)
                {
                    return;
                }

                m_ConditionDescription = value;
                OnPropertyChanged(nameof(ConditionDescription));
            }
        }

        /// <summary>
        /// A public field rather than a property, so assigning it neither checks for an unchanged
        /// value nor raises OnPropertyChanged.
        /// </summary>
        [DisplayName("可使用的NPC編號")]
        [FieldOrder(116)]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> CanUseID;

        [FieldOrder(120)]
        [DisplayName("使用效果")]
		[FieldConverter(typeof(CustomEffectListConverter<PropsEffectType, PropsEffect>))]
        public List<PropsEffect> PropsEffect
        {
            get { return m_PropsEffect; }
            set
            {
                if (m_PropsEffect == value)
                {
                    return;
                }

                m_PropsEffect = value;
                OnPropertyChanged(nameof(PropsEffect));
            }
        }

		[FieldOrder(130)]
        [DisplayName("使用效果描述")]
		public string PropsEffectDescription
        {
            get { return m_PropsEffectDescription; }
            set
            {
                if (m_PropsEffectDescription == value)
                {
                    return;
                }

                m_PropsEffectDescription = value;
                OnPropertyChanged(nameof(PropsEffectDescription));
            }
        }

        /// <summary>
        /// Empty by default; Props itself does nothing after parsing, and derived classes may
        /// override this.
        /// </summary>
        public virtual void OnAfterItemParse(IResourceProvider res, IDataProvider data)
        {
           
        }
    }
    
    /// <summary>
    /// Base effect and factory for prop effects: Type records which subclass an instance is, and
    /// the virtual hooks default to no-ops returning true.
    /// </summary>
    public class PropsEffect : ICustomEffect<PropsEffectType>
    {
        /// <summary>
        /// Each subclass constructor assigns its own PropsEffectType here, which ToText prints
        /// first.
        /// </summary>
        public PropsEffectType Type;
        /// <summary>
        /// A public parameterless constructor lets a plain instance exist only to call the Create
        /// factory methods.
        /// </summary>
        public PropsEffect() { }

        /// <summary>
        /// Builds an effect from split text: from[0] is not read, arguments come from index 1 on
        /// and are trimmed, a row shorter than the case needs throws IndexOutOfRangeException, and
        /// any type not listed returns null.
        /// </summary>
        public ICustomEffect<PropsEffectType> Create(PropsEffectType type, string[] from)
        {
            switch (type)
            {
                default:
                    return null;
                case PropsEffectType.UpgradableProperty:
                    return new PropsUpgradableProperty(from[1].Trim(),from[2].Trim());
                // Arguments go in as property, forever flag, value: a row {type, property, "true",
                // "10"} yields isForever true and Value 10.
                case PropsEffectType.BattleProperty:
                    return new PropsBattleProperty(from[1].Trim(),from[2].Trim(),from[3].Trim());
                case PropsEffectType.Favorable:
                    return new PropsFavorable(from[1].Trim(),from[2].Trim());
                case PropsEffectType.Talent:
                    return new PropsTalent(from[1].Trim(), from[2].Trim());
                case PropsEffectType.BattleBuffer:
                    return new PropsBuffer(from[1].Trim(),from[2].Trim());
                case PropsEffectType.Hp:
                    return new PropsHp(from[1].Trim(),from[2].Trim(),from[3].Trim());
                case PropsEffectType.Mp:
                    return new PropsMp(from[1].Trim(),from[2].Trim(),from[3].Trim());
                case PropsEffectType.BattleClearBuffer:
                    return new PropsClearBuffer(from[1].Trim(),from[2].Trim());
            }
        }

        /// <summary>
        /// Returns a default-constructed effect of the matching subclass with only Type set, or
        /// null for unlisted types.
        /// </summary>
        public ICustomEffect<PropsEffectType> Create(PropsEffectType type)
        {
            switch (type)
            {
                default:
                    return null;
                case PropsEffectType.UpgradableProperty:
                    return new PropsUpgradableProperty();
                case PropsEffectType.BattleProperty:
                    return new PropsBattleProperty();
                case PropsEffectType.Favorable:
                    return new PropsFavorable();
                case PropsEffectType.Talent:
                    return new PropsTalent();
                case PropsEffectType.BattleBuffer:
                    return new PropsBuffer();
                case PropsEffectType.Hp:
                    return new PropsHp();
                case PropsEffectType.Mp:
                    return new PropsMp();
                case PropsEffectType.BattleClearBuffer:
                    return new PropsClearBuffer();
            }
        }

        /// <summary>
        /// Default hooks for both character data and battle units do nothing and report success;
        /// subclasses override only the ones they act on.
        /// </summary>
        public virtual bool AttachPropsEffect(CharacterInfoData user) { return true; }
        public virtual bool AttachPropsEffect(Battle.WuxiaUnit user) { return true; }
        public virtual bool DetachPropsEffect(CharacterInfoData user) { return true; }
        public virtual bool DetachPropsEffect(Battle.WuxiaUnit user) { return true; }
        public virtual string ToText() { return string.Empty; }
    }

    [Description("升級屬性")]
    public class PropsUpgradableProperty:PropsEffect
    {
        [DisplayName("更改屬性")]
        public CharacterUpgradableProperty Property;
        [DisplayName("更改數值")]
        public int Value;
        public PropsUpgradableProperty()
        {
            Type=PropsEffectType.UpgradableProperty;
        }
        public PropsUpgradableProperty(string property,string value)
        {
            Type=PropsEffectType.UpgradableProperty;
            // Enum.Parse is case-sensitive here and throws ArgumentException on an unknown name;
            // int.Parse throws FormatException on non-numeric text.
            Property=(CharacterUpgradableProperty)System.Enum.Parse(typeof(CharacterUpgradableProperty),property);
            Value=int.Parse(value);
        }
        /// <summary>
        /// Adds Value as upgrade exp to Property; there is no Detach override, so detaching keeps
        /// the exp.
        /// </summary>
        public override bool AttachPropsEffect(CharacterInfoData user)
        {
            user.AddUpgradeablePropertyExp(Property, Value);
            return true;
        }

        /// <summary>
        /// Example: Value 5 gives "(UpgradableProperty, &lt;property name&gt;, 5)".
        /// </summary>
        public override string ToText()
        {
            return $"({Type.ToString()}, {Property.ToString()}, {Value})";
        }
    }

    [Description("戰鬥屬性")]
    public class PropsBattleProperty : PropsEffect
    {
        [DisplayName("更改屬性")]
        public CharacterProperty Property;

        [DisplayName("更改數值")]
        public int Value;

        /// <summary>
        /// Chooses between a permanent change to Base and a removable bonus in Equip_Attach.
        /// </summary>
        [DisplayName("是否永久增加")]
        public bool isForever = false;
        public PropsBattleProperty()
        {
            Type=PropsEffectType.BattleProperty;
        }
        public PropsBattleProperty(string property, string forever, string value)
        {
            Type = PropsEffectType.BattleProperty;
            Property = (CharacterProperty)System.Enum.Parse(typeof(CharacterProperty), property);
            Value = int.Parse(value);
            // bool.Parse accepts "true" or "false" in any letter case and throws FormatException
            // on anything else.
            isForever = bool.Parse(forever);
        }
        /// <summary>
        /// Permanent effects raise Base; removable ones raise Equip_Attach, and for the two
        /// max-value properties they also raise current HP or MP.
        /// </summary>
        public override bool AttachPropsEffect(CharacterInfoData user)
        {
            if (isForever)
            {
                user.Property[Property].Base += Value;
            }
            else
            {
                // Raising Max_HP or Max_MP also lifts the current HP or MP Base by the same
                // amount, so the current value grows with the maximum.
                switch (Property)
                {
                    case CharacterProperty.Max_HP:
                        user.Property[CharacterProperty.HP].Base += Value;
                        break;
                    case CharacterProperty.Max_MP:
                        user.Property[CharacterProperty.MP].Base += Value;
                        break;
                }
                // The removable bonus is tracked separately from Base so DetachPropsEffect can
                // subtract exactly what was added.
                user.Property[Property].Equip_Attach += Value;
            }
            return true;
        }
        /// <summary>
        /// Only removable effects are undone; a permanent effect stays in Base after detaching.
        /// </summary>
        public override bool DetachPropsEffect(CharacterInfoData user)
        {
            if (!isForever)
            {
                switch (Property)
                {
                    case CharacterProperty.Max_HP:
                        user.Property[CharacterProperty.HP].Base -= Value;
                        break;
                    case CharacterProperty.Max_MP:
                        user.Property[CharacterProperty.MP].Base -= Value;
                        break;
                }
                user.Property[Property].Equip_Attach -= Value;
                // Clamps the bonus at zero: Equip_Attach 10 minus Value 20 would be -10 and is set
                // to 0, while current HP or MP above is not clamped.
                if (user.Property[Property].Equip_Attach < 0) user.Property[Property].Equip_Attach = 0;
            }
            return true;
        }

        /// <summary>
        /// Prints fields in the constructor's argument order, e.g. Value 20 permanent gives
        /// "(BattleProperty, &lt;property&gt;, True, 20)".
        /// </summary>
        public override string ToText()
        {
            return $"({Type.ToString()}, {Property.ToString()}, {isForever}, {Value})";
        }
    }

    [Description("好感提升(針對送禮)")]
    public class PropsFavorable:PropsEffect
    {
        [DisplayName("更改數值")]
        public int Value;

        /// <summary>
        /// Defaults to an empty string so the Id comparison in AttachPropsEffect never compares
        /// against null unless null is assigned.
        /// </summary>
        [DisplayName("NPC編號")]
        public string Npcid = string.Empty;
        public PropsFavorable()
        {
            Type=PropsEffectType.Favorable;
        }
        public PropsFavorable(string npcid,string value)
        {
            Type=PropsEffectType.Favorable;
            Npcid=npcid;
            Value=int.Parse(value);
        }
        /// <summary>
        /// Acts only when the target's Id equals Npcid; for any other character nothing changes,
        /// yet it still returns true.
        /// </summary>
        public override bool AttachPropsEffect(CharacterInfoData user)
        {
            if(user.Id==Npcid)
            {
                SetFavorabilityEXP cmd = new SetFavorabilityEXP();
                cmd.npcId = Npcid;
                cmd.value = Value;
                // Value is added to the NPC's current favorability exp rather than replacing it;
                // the command runs when GetValue is called.
                cmd.method = Method.Add;
                cmd.GetValue();
                
            }
            return true;
        }

        public override string ToText()
        {
            return $"({Type.ToString()}, {Npcid}, {Value})";
        }
    }

    [Description("技能增減")]
    public class PropsTalent : PropsEffect
    {
        [DisplayName("技能編號")]
        public string SkillId;

        /// <summary>
        /// Stored as a plain int whose meaning is given only by the DisplayName; this class has no
        /// attach override that reads it.
        /// </summary>
        [DisplayName("1.增加 2.減少")]
        public int Method;
        public PropsTalent()
        {
            Type = PropsEffectType.Talent;
        }
        public PropsTalent(string skillid, string method)
        {
            Type = PropsEffectType.Talent;
            SkillId = skillid;
            Method = int.Parse(method);
        }

        /// <summary>
        /// Example: SkillId "s1" with Method 2 gives "(Talent, s1, 2)".
        /// </summary>
        public override string ToText()
        {
            return $"({Type.ToString()}, {SkillId}, {Method})";
        }
    }
}
