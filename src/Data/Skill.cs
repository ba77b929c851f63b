/*
 * Defines two parsed data records, a combat skill and an elective course, whose public members are
 * mapped to columns by FileHelpers attributes. FieldOrder sets each column's position, and
 * FieldConverter turns a cell into an enum, a string list or a flow graph. Nearly every column is
 * a property whose setter stores the value and calls the inherited OnPropertyChanged only when the
 * new value differs from the stored one. Members marked FieldHidden are not read from columns. The
 * skill fills its Icon afterwards in OnAfterItemParse, once a resource provider is available,
 * while DamageFormula and LearnableSkills sit as plain fields beside the text columns they are
 * linked to.
 */
using System.Collections.Generic;
using FileHelpers;
using Fenratro.Data.Converter;
using Fenratro.Flow;
using Fenratro.Resource;
using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.Data
{
    /// <summary>
    /// Implements IAfterItemParse so that, after its columns are filled, the icon sprite can be
    /// resolved from IconName; every other member holds a value taken straight from its row.
    /// </summary>
    public class Skill : Item, IAfterItemParse
    {
        [FieldOrder(10), DisplayName("名稱")]
        public string Name
        {
            get => _name;
            set
            {
                // Strings compare by value here, so assigning identical text again raises no
                // notification; the same guard pattern repeats in every setter below.
                if (_name == value) return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [FieldOrder(20), DisplayName("描述")]
        public string Description
        {
            get => _description;
            set
            {
                if (_description == value) return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        [FieldOrder(30), DisplayName("備註")]
        public string Remark
        {
            get => _remark;
            set
            {
                if (_remark == value) return;
                _remark = value;
                OnPropertyChanged(nameof(Remark));
            }
        }

        [FieldOrder(40), DisplayName("武學階級")]
        public int Rank
        {
            get => _rank;
            set
            {
                if (_rank == value) return;
                _rank = value;
                OnPropertyChanged(nameof(Rank));
            }
        }

        /// <summary>
        /// Read together with RequireValue at order 55. The backing field starts as
        /// CharacterUpgradablePropertyTable.Str, so an instance that never gets this value assigned
        /// reports Str.
        /// </summary>
        [FieldOrder(50), DisplayName("基本功需求四維")]
        public CharacterUpgradablePropertyTable RequireAttribute
        {
            get => _requireAttribute;
            set
            {
                if (_requireAttribute == value) return;
                _requireAttribute = value;
                OnPropertyChanged(nameof(RequireAttribute));
            }
        }

        [FieldOrder(55), DisplayName("基本功需求值")]
        public int RequireValue
        {
            get => _requireValue;
            set
            {
                if (_requireValue == value) return;
                _requireValue = value;
                OnPropertyChanged(nameof(RequireValue));
            }
        }

        [FieldOrder(60), DisplayName("Icon 名稱")]
        public string IconName
        {
            get => _iconName;
            set
            {
                if (_iconName == value) return;
                _iconName = value;
                OnPropertyChanged(nameof(IconName));
            }
        }

        /// <summary>
        /// Not a column: FieldHidden keeps the parser away from it and the setter is private, so
        /// OnAfterItemParse is the only place in this class that assigns it.
        /// </summary>
        [FieldHidden]
        [Filter]
        public Sprite Icon
        {
            get => _icon;
            private set
            {
                // ReferenceEquals bypasses UnityEngine.Object's overloaded ==, so the guard
                // compares actual object references rather than Unity's destroyed-counts-as-null
                // notion.
                if (ReferenceEquals(_icon, value)) return;
                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        /// <summary>
        /// Parsed from its cell by EnumConverter; DamageType, TargetType, TargetArea and Algorithm
        /// below use the same converter pattern with their own enum types.
        /// </summary>
        [FieldOrder(70), FieldConverter(typeof(EnumConverter<PropsCategory>)), DisplayName("武器類型")]
        public PropsCategory Type
        {
            get => _type;
            set
            {
                if (_type == value) return;
                _type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        [FieldOrder(80), FieldConverter(typeof(EnumConverter<DamageType>)), DisplayName("傷害類型")]
        public DamageType DamageType
        {
            get => _damageType;
            set
            {
                if (_damageType == value) return;
                _damageType = value;
                OnPropertyChanged(nameof(DamageType));
            }
        }

        [FieldOrder(90), FieldConverter(typeof(EnumConverter<TargetType>)), DisplayName("目標種類")]
        public TargetType TargetType
        {
            get => _targetType;
            set
            {
                if (_targetType == value) return;
                _targetType = value;
                OnPropertyChanged(nameof(TargetType));
            }
        }

        [FieldOrder(100), FieldConverter(typeof(EnumConverter<TargetArea>)), DisplayName("目標區域")]
        public TargetArea TargetArea
        {
            get => _targetArea;
            set
            {
                if (_targetArea == value) return;
                _targetArea = value;
                OnPropertyChanged(nameof(TargetArea));
            }
        }


        /// <summary>
        /// The backing fields give MaxRange a starting value of 1, and MinRange and AOE a starting
        /// value of 0.
        /// </summary>
        [FieldOrder(110), DisplayName("最大距離")]
        public int MaxRange
        {
            get => _maxRange;
            set
            {
                if (_maxRange == value) return;
                _maxRange = value;
                OnPropertyChanged(nameof(MaxRange));
            }
        }

        [FieldOrder(120), DisplayName("最小距離")]
        public int MinRange
        {
            get => _minRange;
            set
            {
                if (_minRange == value) return;
                _minRange = value;
                OnPropertyChanged(nameof(MinRange));
            }
        }

        [FieldOrder(130), DisplayName("濺射範圍")]
        public int AOE
        {
            get => _aoe;
            set
            {
                if (_aoe == value) return;
                _aoe = value;
                OnPropertyChanged(nameof(AOE));
            }
        }

        /// <summary>
        /// A plain field rather than a property, so writes to it raise no change notification. It
        /// holds the formula text, and LinkTo names DamageFormula as the member tied to it; the
        /// parser itself skips DamageFormula because it is FieldHidden.
        /// </summary>
        [FieldOrder(140), DisplayName("傷害公式"), LinkTo("DamageFormula")]
        public string Damage;

        [FieldHidden]
        public GameFormula DamageFormula;

        /// <summary>
        /// The backing field starts at Algorithm.Multiplication, so a skill keeps that algorithm
        /// unless a different value is assigned.
        /// </summary>
        [FieldOrder(145), FieldConverter(typeof(EnumConverter<Algorithm>)), DisplayName("係數算法(0 : 加法  1 : 乘法)")]
        public Algorithm Algorithm
        {
            get => _algorithm;
            set
            {
                if (_algorithm == value) return;
                _algorithm = value;
                OnPropertyChanged(nameof(Algorithm));
            }
        }


        [FieldOrder(150), DisplayName("需求內力")]
        public int RequestAP
        {
            get => _requestAP;
            set
            {
                if (_requestAP == value) return;
                _requestAP = value;
                OnPropertyChanged(nameof(RequestAP));
            }
        }

        [FieldOrder(160), DisplayName("冷卻時間")]
        public int MaxCD
        {
            get => _maxCD;
            set
            {
                if (_maxCD == value) return;
                _maxCD = value;
                OnPropertyChanged(nameof(MaxCD));
            }
        }

        /// <summary>
        /// Filled by StringListConverter from a single cell. The setter compares list references,
        /// so assigning a new list with the same entries still notifies, while adding to the
        /// existing list in place does not.
        /// </summary>
        [FieldOrder(170), FieldConverter(typeof(StringListConverter)), DisplayName("附加狀態(目標受擊後)")]
        public List<string> TargetBuffList
        {
            get => _targetBuffList;
            set
            {
                if (_targetBuffList == value) return;
                _targetBuffList = value;
                OnPropertyChanged(nameof(TargetBuffList));
            }
        }

        [FieldOrder(180), FieldConverter(typeof(StringListConverter)), DisplayName("附加狀態(自己施放前)")]
        public List<string> SelfBuffList
        {
            get => _selfBuffList;
            set
            {
                if (_selfBuffList == value) return;
                _selfBuffList = value;
                OnPropertyChanged(nameof(SelfBuffList));
            }
        }

        [FieldOrder(190), DisplayName("技能特效編號")]
        public string Effect
        {
            get => _effect;
            set
            {
                if (_effect == value) return;
                _effect = value;
                OnPropertyChanged(nameof(Effect));
            }
        }

        /// <summary>
        /// The column label encodes the meaning: 0 for no movement, -1 for a pull, and any positive
        /// value for a distance. The setter itself accepts any int.
        /// </summary>
        [FieldOrder(200), DisplayName("位移距離(0:沒位移; -1:抓取; 大於0:距離)")]
        public int PushDistance
        {
            get { return _pushDistance; }
            set
            {
                if (_pushDistance == value) return;
                _pushDistance = value;
                OnPropertyChanged(nameof(PushDistance));
            }
        }

        [FieldOrder(210), DisplayName("招喚物的id")]
        public string Summonid
        {
            get { return _summonid; }
            set
            {
                if (_summonid == value) return;
                _summonid = value;
                OnPropertyChanged(nameof(Summonid));
            }
        }



        /// <summary>
        /// Converted to a BaseFlowGraph by BaseFlowGraphConverter and compared by reference in the
        /// setter, like the buff lists.
        /// </summary>
        [FieldOrder(230), FieldConverter(typeof(BaseFlowGraphConverter)), DisplayName("可獲得的獎勵")]
        public BaseFlowGraph Rewards
        {
            get => _rewards;
            set
            {
                if (_rewards == value) return;
                _rewards = value;
                OnPropertyChanged(nameof(Rewards));
            }
        }

        /// <summary>
        /// Called once the row has been parsed. With a null or empty IconName, Icon stays as it was
        /// (null for a fresh skill); otherwise the name is formatted into GameConfig.IconPath and
        /// loaded as a Sprite.
        /// </summary>
        public void OnAfterItemParse(IResourceProvider res, IDataProvider data)
        {
            if (!IconName.IsNullOrEmpty())
            {
                Icon = res.Load<Sprite>(string.Format(GameConfig.IconPath, IconName));
                // Unity's == treats a missing or destroyed asset as null. When the named icon
                // loads nothing, the code retries with a fixed icon name in the same path format,
                // and Icon becomes whatever that second load returns.
                if (Icon == null)
                {
                    Icon = res.Load<Sprite>(string.Format(GameConfig.IconPath, "si010001"));
                }
            }
        }

        /// <summary>
        /// Backing fields for the properties above. The initializers here are the starting values
        /// of a new instance; the two buff lists and Rewards start as null.
        /// </summary>
        private string _name;
        private string _description;
        private string _remark = string.Empty;
        private int _rank;
        private CharacterUpgradablePropertyTable _requireAttribute = CharacterUpgradablePropertyTable.Str;
        private string _iconName;
        private Sprite _icon;
        private PropsCategory _type;
        private DamageType _damageType;
        private TargetType _targetType;
        private TargetArea _targetArea;
        private int _maxRange = 1;
        private int _minRange = 0;
        private int _aoe = 0;
        private Algorithm _algorithm = Algorithm.Multiplication;
        private int _requestAP;
        private int _maxCD;
        private int _requireValue;
        private List<string> _targetBuffList;
        private List<string> _selfBuffList;
        private string _effect;
        private int _pushDistance = 0;
        private string _summonid = string.Empty;
        private BaseFlowGraph _rewards;
    }

    /// <summary>
    /// Has no after-parse hook, so nothing in this class fills LearnableSkills. That list starts
    /// empty, while LearnableSkillsId holds the raw text that LinkTo ties to it.
    /// </summary>
    public class Elective : Item
    {
        [FieldOrder(10), DisplayName("名稱")]
        public string Name
        {
            get => _name;
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [FieldOrder(15), DisplayName("備註")]
        public string Remark
        {
            get => _remark;
            set
            {
                if (_remark == value) return;
                _remark = value;
                OnPropertyChanged(nameof(Remark));
            }
        }
        [FieldOrder(20), DisplayName("授課教師編號 (CharacterExterior 編號)")]
        public string ExteriorId
        {
            get => _exteriorId;
            set
            {
                if (_exteriorId == value) return;
                _exteriorId = value;
                OnPropertyChanged(nameof(ExteriorId));
            }
        }

        [FieldOrder(30), DisplayName("描述")]
        public string Description
        {
            get => _description;
            set
            {
                if (_description == value) return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        [FieldOrder(50), FieldConverter(typeof(EnumConverter<Grade>)), DisplayName("階段")]
        public Grade Grade
        {
            get => _grade;
            set
            {
                if (_grade == value) return;
                _grade = value;
                OnPropertyChanged(nameof(Grade));
            }
        }

        /// <summary>
        /// Orders of 1000 and up put the condition columns after LearnableSkillsId (order 60), even
        /// though they are declared earlier, because FieldOrder sets column position, not
        /// declaration order.
        /// </summary>
        [FieldOrder(1000), DisplayName("條件描述")]
        public string ConditionDescription
        {
            get => _conditionDescription;
            set
            {
                if (_conditionDescription == value) return;
                _conditionDescription = value;
                OnPropertyChanged(nameof(ConditionDescription));
            }
        }

        /// <summary>
        /// Condition graph built from its cell by BaseFlowGraphConverter; the setter compares by
        /// reference.
        /// </summary>
        [FieldOrder(1005), DisplayName("條件"), FieldConverter(typeof(BaseFlowGraphConverter))]
        public BaseFlowGraph Condition
        {
            get => _condition;
            set
            {
                if (_condition == value) return;
                _condition = value;
                OnPropertyChanged(nameof(Condition));
            }
        }


        [FieldOrder(1010), DisplayName("是否重復開啟")]
        public bool IsRepeat
        {
            get => _isRepeat;
            set
            {
                if (_isRepeat == value) return;
                _isRepeat = value;
                OnPropertyChanged(nameof(IsRepeat));
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, as Remark does.
        /// </summary>
        [FieldOrder(60), DisplayName("可習得招式編號"), LinkTo("LearnableSkills")]
        public string LearnableSkillsId = string.Empty;

        [FieldHidden]
        [Filter]
        public List<Skill> LearnableSkills = new List<Skill>();

        private string _name;
        private string _remark = string.Empty;
        private string _exteriorId;
        private string _description;
        private Grade _grade;
        private string _conditionDescription;
        private BaseFlowGraph _condition;
        private bool _isRepeat;
    }
}
