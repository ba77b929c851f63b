/*
 * Defines two tab-delimited record types that share one property pattern: each column is a
 * property whose setter returns early on an equal value, and otherwise stores it and raises
 * OnPropertyChanged. Mantra also has columns that the named converters turn into lists and flow
 * graphs. Its Icon sprite is not a column, so OnAfterItemParse has to run after the record is read
 * to fill Icon from IconName through the resource provider. EventCube holds a placed object's
 * prefab, transform, collider and click settings, plus flow graphs for its interaction, creation
 * and appearance.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using FileHelpers;
using Fenratro.Data.Converter;
using Fenratro.Flow;
using Fenratro.Resource;
using Fenratro.Utility;

namespace Fenratro.Data
{
    /// <summary>
    /// 心法
    /// </summary>
    [Serializable]
    [DelimitedRecord("\t")]
    public class Mantra : Item, IAfterItemParse
    {
        private string name;
        /// <summary>
        /// FieldOrder values only rank the columns, so Name (10) comes before Description (20); the
        /// size of the gap between numbers has no effect.
        /// </summary>
        [FieldOrder(10)]
        [DisplayName("名稱")]
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private string description;
        [FieldOrder(20)]
        [DisplayName("描述")]
        public string Description
        {
            get => description;
            set
            {
                if (string.Equals(description, value, StringComparison.Ordinal)) return;
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }


        /// <summary>
        /// Unlike Name and Description, Remark starts as an empty string rather than null, so
        /// reading it on a fresh Mantra gives an empty string.
        /// </summary>
        private string remark = string.Empty;
        [DisplayName("備註")]
        [FieldOrder(30)]
        public string Remark
        {
            get => remark;
            set
            {
                if (string.Equals(remark, value, StringComparison.Ordinal)) return;
                remark = value;
                OnPropertyChanged(nameof(Remark));
            }
        }

        
        private string iconName;
        [DisplayName("圖片")]
        [FieldOrder(40)]
        public string IconName
        {
            get => iconName;

            set
            {
                if (string.Equals(iconName, value, StringComparison.Ordinal)) return;
                iconName = value;
                OnPropertyChanged(nameof(IconName));
            }
        }
        
        private UnityEngine.Sprite icon;
        /// <summary>
        /// FieldHidden keeps Icon out of the delimited record, so it is never read from or written
        /// to the file. Because its setter is private, it is assigned only inside this class, in
        /// OnAfterItemParse.
        /// </summary>
        [FieldHidden]
        [Filter]
        public UnityEngine.Sprite Icon
        {
            get => icon;
            private set
            {
                if (ReferenceEquals(icon, value)) return;
                icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        /// <summary>
        /// 要求四維
        /// </summary>
        private CharacterUpgradablePropertyTable requireAttribute = CharacterUpgradablePropertyTable.Str;
        /// <summary>
        /// A new Mantra requires Str until the column or the setter says otherwise. Enum values
        /// compare with ==, so reassigning the same member raises nothing.
        /// </summary>
        [DisplayName("基本功需求四維")]
        [FieldOrder(50)]
        public CharacterUpgradablePropertyTable RequireAttribute
        {
            get => requireAttribute;

            set
            {
                if (requireAttribute == value) return;
                requireAttribute = value;
                OnPropertyChanged(nameof(RequireAttribute));
            }
        }

        private int requireValue;
        [FieldOrder(60)]
        [DisplayName("基本功需求值")]
        public int RequireValue
        {
            get => requireValue;
            set
            {
                if (requireValue == value) return;
                requireValue = value;
                OnPropertyChanged(nameof(RequireValue));
            }
        }

        /// <summary>
        /// The list setters compare with ==, which for List&lt;T&gt; is reference equality.
        /// Assigning a different list with the same contents still notifies, while adding to or
        /// removing from the current list in place notifies nothing.
        /// </summary>
        private List<MantraEffectDescription> mantraRunEffectDescription;
        [FieldOrder(70)]
        [DisplayName("運行效果描述")]
        [FieldConverter(typeof(MantraEffectDescriptionListConverter))]
        public List<MantraEffectDescription> MantraRunEffectDescription
        {
            get => mantraRunEffectDescription;
            set
            {
                if (mantraRunEffectDescription == value) return;
                mantraRunEffectDescription = value;
                OnPropertyChanged(nameof(MantraRunEffectDescription));
            }
        }
        
        private List<MantraEffectDescription> mantraPracticeEffectDescription;
        [FieldConverter(typeof(MantraEffectDescriptionListConverter))]
        [FieldOrder(80)]
        [DisplayName("修練效果描述")]
        public List<MantraEffectDescription> MantraPracticeEffectDescription
        {
            get => mantraPracticeEffectDescription;
            set
            {
                if (mantraPracticeEffectDescription == value) return;
                mantraPracticeEffectDescription = value;
                OnPropertyChanged(nameof(MantraPracticeEffectDescription));
            }
        }

        private List<MantraPropertyEffect> mantraPropertyEffects;
        [DisplayName("內功運行效果")]
        [FieldConverter(typeof(MantraPropertyEffectListConverter))]
        [FieldOrder(90)]
        public List<MantraPropertyEffect> MantraPropertyEffects
        {
            get => mantraPropertyEffects;

            set
            {
                if (mantraPropertyEffects == value) return;
                mantraPropertyEffects = value;
                OnPropertyChanged(nameof(MantraPropertyEffects));
            }
        }

        private List<MantraBufferEffect> bufferEffects;
        [FieldConverter(typeof(MantraBufferEffectListConverter))]
        [FieldOrder(100)]
        [DisplayName("特殊效果(buffer)")]
        public List<MantraBufferEffect> BufferEffects
        {
            get => bufferEffects;

            set
            {
                if (bufferEffects == value) return;
                bufferEffects = value;
                OnPropertyChanged(nameof(BufferEffects));
            }
        }

        /// <summary>
        /// Level-up rewards are kept as a flow graph that BaseFlowGraphConverter builds from the
        /// column text, rather than as plain numbers.
        /// </summary>
        private BaseFlowGraph levelUpRewards;
        [FieldConverter(typeof(BaseFlowGraphConverter))]
        [FieldOrder(110)]
        [DisplayName("升級提升屬性")]
        public BaseFlowGraph LevelUpRewards
        {
            get => levelUpRewards;

            set
            {
                if (levelUpRewards == value) return;
                levelUpRewards = value;
                OnPropertyChanged(nameof(LevelUpRewards));
            }
        }

        /// <summary>
        /// Runs once the item has been parsed. IconName is passed as the single format argument to
        /// GameConfig.IconPath, and the resulting path is loaded as a Sprite through res.
        /// </summary>
        public void OnAfterItemParse(IResourceProvider res, IDataProvider data)
        {
            // A null or empty IconName skips the load and leaves Icon as it was, which is null on
            // a freshly parsed record.
            if (!IconName.IsNullOrEmpty())
            {
                // Icon's setter raises OnPropertyChanged only when the loaded sprite is a
                // different object from the current one.
                Icon = res.Load<UnityEngine.Sprite>(string.Format(GameConfig.IconPath, IconName));
            }
        }

        /// <summary>
        /// Delegates the copy to the base Clone. The copy is returned only if it is a Mantra;
        /// otherwise default, which is null for the reference types that the `as T` cast requires,
        /// is returned.
        /// </summary>
        public override T Clone<T>()
        {
            var mantra = base.Clone<T>() as Mantra;
            if (mantra == null) return default;
            return mantra as T;
        }
    }

    /// <summary>
    /// 觸發器資料類型
    /// </summary>
    [DelimitedRecord("\t")]
    public class EventCube : Item
    {
        /// <summary>
        /// Name and PrefabName start as empty strings, so a new EventCube does not expose null for
        /// them unless null is assigned.
        /// </summary>
        private string name = string.Empty;
        [FieldOrder(10)]
        [DisplayName("名稱")]
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private string prefabName = string.Empty;
        [DisplayName("Prefab名稱")]
        [FieldOrder(20)]
        public string PrefabName
        {
            get => prefabName;

            set
            {
                if (string.Equals(prefabName, value, StringComparison.Ordinal)) return;
                prefabName = value;
                OnPropertyChanged(nameof(PrefabName));
            }
        }

        /// <summary>
        /// Position and Rotation default to zero, while Scale and ColliderSize default to one. Each
        /// Vector3 column is read and written through Vector3Converter.
        /// </summary>
        private UnityEngine.Vector3 position = UnityEngine.Vector3.zero;
        [DisplayName("位置")]
        [FieldOrder(40)]
        [FieldConverter(typeof(Vector3Converter))]
        public UnityEngine.Vector3 Position
        {
            get => position;
            set
            {
                // Unity's Vector3 == is approximate, so moving the position by a tiny amount
                // counts as equal and is neither stored nor notified.
                if (position == value) return;
                position = value;
                OnPropertyChanged(nameof(Position));
            }
        }

        private UnityEngine.Vector3 rotation = UnityEngine.Vector3.zero;
        [FieldConverter(typeof(Vector3Converter))]
        [DisplayName("旋轉值")]
        [FieldOrder(50)]
        public UnityEngine.Vector3 Rotation
        {
            get => rotation;
            set
            {
                if (rotation == value) return;
                rotation = value;
                OnPropertyChanged(nameof(Rotation));
            }
        }

        private UnityEngine.Vector3 scale = UnityEngine.Vector3.one;
        [DisplayName("物件大小")]
        [FieldOrder(60)]
        [FieldConverter(typeof(Vector3Converter))]
        public UnityEngine.Vector3 Scale
        {
            get => scale;

            set
            {
                if (scale == value) return;
                scale = value;
                OnPropertyChanged(nameof(Scale));
            }
        }

        private UnityEngine.Vector3 colliderSize = UnityEngine.Vector3.one;
        [FieldConverter(typeof(Vector3Converter))]
        [DisplayName("碰撞體大小")]
        [FieldOrder(70)]
        public UnityEngine.Vector3 ColliderSize
        {
            get => colliderSize;

            set
            {
                if (colliderSize == value) return;
                colliderSize = value;
                OnPropertyChanged(nameof(ColliderSize));
            }
        }

        /// <summary>
        /// DebuggerBrowsable Never hides this backing field from debugger variable views, but the
        /// IsOnTerrain property stays visible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isOnTerrain = false;
        /// <summary>
        /// The jump from 70 to 200 only places this column later, so IsOnTerrain (200) and
        /// IsTrigger (210) come after ColliderSize (70) in the record.
        /// </summary>
        [DisplayName("EventCube是否強制壓到地上")]
        [FieldOrder(200)]
        public bool IsOnTerrain
        {
            get => isOnTerrain;
            set
            {
                if (isOnTerrain == value) return;
                isOnTerrain = value;
                OnPropertyChanged(nameof(IsOnTerrain));
            }
        }

        /// <summary>
        /// New cubes are triggers by default.
        /// </summary>
        private bool isTrigger = true;
        [DisplayName("EventCube是否為觸發器")]
        [FieldOrder(210)]
        public bool IsTrigger
        {
            get => isTrigger;
            set
            {
                if (isTrigger == value) return;
                isTrigger = value;
                OnPropertyChanged(nameof(IsTrigger));
            }
        }

        /// <summary>
        /// The property shares its name with the ClickType enum. Column text is parsed by
        /// EnumConverter&lt;ClickType&gt;, and a fresh instance holds the enum's default value.
        /// </summary>
        private ClickType clickType;
        [DisplayName("點擊的類型")]
        [FieldConverter(typeof(EnumConverter<ClickType>))]
        [FieldOrder(1000)]
        public ClickType ClickType
        {
            get => clickType;
            set
            {
                if (clickType == value) return;
                clickType = value;
                OnPropertyChanged(nameof(ClickType));
            }
        }

        private string remarks = string.Empty;
        [FieldOrder(1100)]
        [DisplayName("備註(互動用)")]
        public string Remarks
        {
            get => remarks;
            set
            {
                if (string.Equals(remarks, value, StringComparison.Ordinal)) return;
                remarks = value;
                OnPropertyChanged(nameof(Remarks));
            }
        }

        /// <summary>
        /// InteractiveHeight starts at 0.5. The setter compares floats exactly, so any difference
        /// notifies, and assigning NaN always notifies because NaN never equals itself.
        /// </summary>
        private float interactiveHeight = 0.5f;
        [DisplayName("互動介面出現高度")]
        [FieldOrder(1200)]
        public float InteractiveHeight
        {
            get => interactiveHeight;

            set
            {
                if (interactiveHeight == value) return;
                interactiveHeight = value;
                OnPropertyChanged(nameof(InteractiveHeight));
            }
        }

        /// <summary>
        /// InteractiveEvent, CreateCondition and AppearCondition are all flow graphs converted by
        /// BaseFlowGraphConverter. They sit last in the record with orders 1300, 2000 and 2100.
        /// </summary>
        private BaseFlowGraph interactiveEvent;
        [FieldOrder(1300)]
        [DisplayName("互動事件")]
        [FieldConverter(typeof(BaseFlowGraphConverter))]
        public BaseFlowGraph InteractiveEvent
        {
            get => interactiveEvent;

            set
            {
                if (interactiveEvent == value) return;
                interactiveEvent = value;
                OnPropertyChanged(nameof(InteractiveEvent));
            }
        }

        private BaseFlowGraph createCondition;
        [FieldConverter(typeof(BaseFlowGraphConverter))]
        [DisplayName("生成條件")]
        [FieldOrder(2000)]
        public BaseFlowGraph CreateCondition
        {
            get => createCondition;

            set
            {
                if (createCondition == value) return;
                createCondition = value;
                OnPropertyChanged(nameof(CreateCondition));
            }
        }

        private BaseFlowGraph appearCondition;
        [FieldConverter(typeof(BaseFlowGraphConverter))]
        [DisplayName("出現條件")]
        [FieldOrder(2100)]
        public BaseFlowGraph AppearCondition
        {
            get => appearCondition;

            set
            {
                if (appearCondition == value) return;
                appearCondition = value;
                OnPropertyChanged(nameof(AppearCondition));
            }
        }
    }
}
