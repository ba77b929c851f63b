/*
 * Defines the book record for the item tables. Each property holds one parsed column: name,
 * remark, library flag, tab, description, icon name, read limit, reward ids, learned id, read and
 * show flow graphs, NPC tip lists and movie ids. Every setter returns early when given the current
 * value and otherwise raises OnPropertyChanged with the property's name. The Icon sprite is the
 * exception: it has a private setter and is set only in OnAfterItemParse, which loads it from
 * IconName through the resource provider and falls back to a fixed icon name. Icon therefore stays
 * null until that method runs with a non-empty IconName.
 */
using FileHelpers;
using Fenratro.Flow;
using Fenratro.Resource;
using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.Data
{
    /// <summary>
    /// Implements IAfterItemParse so OnAfterItemParse can turn the parsed IconName into a loaded
    /// Sprite once the other columns are filled.
    /// </summary>
    public class Book : Item, IAfterItemParse
    {
        private string m_Name;

        /// <summary>
        /// Starts as an empty string rather than null, so Remark is non-null until something
        /// assigns null to it.
        /// </summary>
        private string m_remark = string.Empty;

        /// <summary>
        /// Defaults to true, so a Book whose IsLibary is never assigned counts as a library book.
        /// </summary>
        private bool m_IsLibary = true;

        private BookTab m_Tab;

        private string m_Description;

        private string m_IconName;
        
        private Sprite m_Icon;

        /// <summary>
        /// Default read limit of 5 for any Book whose MaxReadTime is never assigned.
        /// </summary>
        private int m_MaxReadTime = 5;

        /// <summary>
        /// Starts null; code reading ReadEffect must handle null until a list is assigned.
        /// </summary>
        private System.Collections.Generic.List<string> m_ReadEffect;

        private string m_LearnSkill = "武學/心法/物品Id";

        private Fenratro.Flow.BaseFlowGraph m_ReadCondition;

        /// <summary>
        /// Default condition text, kept whenever ReadConditionDescription is never assigned.
        /// </summary>
        private string m_ReadConditionDescription = "無閱讀條件";

        private Fenratro.Flow.BaseFlowGraph m_ShowCondition;

        private System.Collections.Generic.List<string> m_TipsCanRead;

        private System.Collections.Generic.List<string> m_TipsCanNotRead;

        private string m_NotReadFinishMovie;

        private string m_ReadFinishMovie;

        [DisplayName("書籍名稱")]
        [FieldOrder(10)]
        public string Name
        {
            get { return m_Name; }
            set
            {
                // Returning on an unchanged value keeps OnPropertyChanged from firing for no-op
                // assignments; every setter below follows the same pattern.
                if (m_Name == value)
                {
                    return;
                }

                m_Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [FieldOrder(13)]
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

        [DisplayName("是否為藏經閣書籍")]
        [FieldOrder(15)]
        public bool IsLibary
        {
            get { return m_IsLibary; }
            set
            {
                if (m_IsLibary == value)
                {
                    return;
                }

                m_IsLibary = value;
                OnPropertyChanged(nameof(IsLibary));
            }
        }

        [FieldOrder(17)]
        [DisplayName("書籍分類")]
        public BookTab BookTab
        {
            get { return m_Tab; }
            set
            {
                if (m_Tab == value)
                {
                    return;
                }

                m_Tab = value;
                OnPropertyChanged(nameof(BookTab));
            }
        }

        [DisplayName("書籍描述")]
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

        [DisplayName("Icon 名稱")]
        [FieldOrder(25)]
        public string IconName
        {
            get { return m_IconName; }
            set
            {
                if (m_IconName == value)
                {
                    return;
                }

                m_IconName = value;
                OnPropertyChanged(nameof(IconName));
            }
        }

        /// <summary>
        /// FieldHidden keeps the sprite out of the column mapping, and the private setter means
        /// only this class assigns it, in OnAfterItemParse.
        /// </summary>
        [FieldHidden]
        [Filter]
        public Sprite Icon
        {
            get { return m_Icon; }
            private set
            {
                // Compares object identity directly instead of using the == operator that
                // UnityEngine.Object overloads.
                if (ReferenceEquals(m_Icon, value))
                {
                    return;
                }

                m_Icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        [FieldOrder(30)]
        [DisplayName("最大閱讀次數")]
        public int MaxReadTime
        {
            get { return m_MaxReadTime; }
            set
            {
                if (m_MaxReadTime == value)
                {
                    return;
                }

                m_MaxReadTime = value;
                OnPropertyChanged(nameof(MaxReadTime));
            }
        }

        /// <summary>
        /// Lists are compared by reference, so assigning a new list with equal contents still
        /// notifies, while changing the existing list in place raises no notification.
        /// </summary>
        [FieldOrder(40)]
        [FieldConverter(typeof(Converter.StringListConverter))]
        [DisplayName("閱讀效果獎勵編號")]
        public System.Collections.Generic.List<string> ReadEffect
        {
            get { return m_ReadEffect; }
            set
            {
                if (m_ReadEffect == value)
                {
                    return;
                }

                m_ReadEffect = value;
                OnPropertyChanged(nameof(ReadEffect));
            }
        }

        [DisplayName("獲得武學/心法/物品Id")]
        [FieldOrder(50)]
        public string LearnSkill
        {
            get { return m_LearnSkill; }
            set
            {
                if (m_LearnSkill == value)
                {
                    return;
                }

                m_LearnSkill = value;
                OnPropertyChanged(nameof(LearnSkill));
            }
        }

        /// <summary>
        /// The column text is turned into a flow graph by BaseFlowGraphConverter; the setter
        /// compares graphs by reference.
        /// </summary>
        [DisplayName("閱讀條件")]
        [FieldOrder(60)]
        [FieldConverter(typeof(Converter.BaseFlowGraphConverter))]
        public Fenratro.Flow.BaseFlowGraph ReadCondition
        {
            get => m_ReadCondition;
            set
            {
                if (m_ReadCondition == value)
                {
                    return;
                }

                m_ReadCondition = value;
                OnPropertyChanged(nameof(ReadCondition));
            }
        }

        [DisplayName("閱讀條件描述")]
        [FieldOrder(70)]
        public string ReadConditionDescription
        {
            get { return m_ReadConditionDescription; }
            set
            {
                if (m_ReadConditionDescription == value)
                {
                    return;
                }

                m_ReadConditionDescription = value;
                OnPropertyChanged(nameof(ReadConditionDescription));
            }
        }
        
        [DisplayName("顯示條件(決定是否可見)")]
        [FieldConverter(typeof(Converter.BaseFlowGraphConverter))]
        [FieldOrder(75)]
        public Fenratro.Flow.BaseFlowGraph ShowCondition
        {
            get => m_ShowCondition;
            set
            {
                if (m_ShowCondition == value)
                {
                    return;
                }

                m_ShowCondition = value;
                OnPropertyChanged(nameof(ShowCondition));
            }
        }

        [FieldConverter(typeof(Converter.StringListConverter))]
        [DisplayName("NPC訊息提示(可閱讀)")]
        [FieldOrder(80)]
        public System.Collections.Generic.List<string> TipsCanRead
        {
            get { return m_TipsCanRead; }
            set
            {
                if (m_TipsCanRead == value)
                {
                    return;
                }

                m_TipsCanRead = value;
                OnPropertyChanged(nameof(TipsCanRead));
            }
        }

        [DisplayName("NPC訊息提示(不可閱讀)")]
        [FieldConverter(typeof(Converter.StringListConverter))]
        [FieldOrder(90)]
        public System.Collections.Generic.List<string> TipsCanNotRead
        {
            get { return m_TipsCanNotRead; }
            set
            {
                if (m_TipsCanNotRead == value)
                {
                    return;
                }

                m_TipsCanNotRead = value;
                OnPropertyChanged(nameof(TipsCanNotRead));
            }
        }

        [DisplayName("未閱讀完畢Movie編號")]
        [FieldOrder(100)]
        public string NotReadFinishMovie
        {
            get { return m_NotReadFinishMovie; }
            set
            {
                if (m_NotReadFinishMovie == value)
                {
                    return;
                }

                m_NotReadFinishMovie = value;
                OnPropertyChanged(nameof(NotReadFinishMovie));
            }
        }

        [FieldOrder(110)]
        [DisplayName("閱讀完畢Movie編號")]
        public string ReadFinishMovie
        {
            get { return m_ReadFinishMovie; }
            set
            {
                if (m_ReadFinishMovie == value)
                {
                    return;
                }

                m_ReadFinishMovie = value;
                OnPropertyChanged(nameof(ReadFinishMovie));
            }
        }

        /// <summary>
        /// Resolves the Icon sprite from IconName after parsing; the data provider is not read
        /// here.
        /// </summary>
        public void OnAfterItemParse(IResourceProvider res, IDataProvider data)
        {
            // When the IsNullOrEmpty guard stops the load, Icon keeps its previous value, which is
            // null for a freshly parsed book.
            if (!IconName.IsNullOrEmpty())
            {
                // IconName is placed into GameConfig.IconPath's format placeholder to build the
                // resource path for the Sprite load.
                Icon = res.Load<Sprite>(string.Format(GameConfig.IconPath, IconName));
                // Unity's overloaded == also treats a failed load as null, which triggers the
                // fallback.
                if (Icon == null)
                {
                    // Loads a fixed fallback icon name through the same path template; if that
                    // load also fails, Icon ends up null.
                    Icon = res.Load<Sprite>(string.Format(GameConfig.IconPath, "si010001"));
                }
            }
        }
    }
}
