/*
 * Holds one quest record as a data object derived from Item: text fields, a quest type, flow-graph
 * conditions, schedule and rewards, each exposed through a property whose setter calls
 * OnPropertyChanged only when the stored value changes. The object fields NextQuest, FailQuest and
 * Adjustment each pair with a string id field, and the LinkTo attributes on the id fields name
 * those object fields. FileHelpers attributes set each field's position in a record and the
 * converter for complex values. FieldHidden keeps the object references out of records, so only
 * the ids are read and written.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using MessagePack;
using FileHelpers;
using Fenratro.Flow;
using Fenratro.Utility;

namespace Fenratro.Data
{
    /// <summary>
    /// 任務資料類
    /// </summary>
    public class Quest : Item
    {
        /// <summary>
        /// Object reference for NextQuestId. FieldHidden keeps it out of FileHelpers records, so
        /// the record carries only the id string.
        /// </summary>
        [Filter]
        [FieldHidden]
        public Quest NextQuest;
        /// <summary>
        /// Object reference for FailQuestId, hidden from records in the same way as NextQuest.
        /// </summary>
        [FieldHidden]
        [Filter]
        public Quest FailQuest;
        #region Property

        /// <summary>
        /// 整備資料
        /// </summary>
        [Filter]
        [FieldHidden]
        public Adjustment Adjustment;
        /// <summary>
        /// Each property below stores its value in a private backing field of the same name in
        /// lower camel case, and its setter follows the same compare, store and notify steps.
        /// </summary>
        string name;
        [DisplayName("名稱")]
        [FieldOrder(10)]
        public string Name
        {
            get => name;
            set
            {
                // The static string.Equals accepts null on either side. Two nulls count as equal
                // and raise no notification, while null and an empty string count as different and
                // raise one.
                if (string.Equals(name, value)) return;
                name = value;
                OnPropertyChanged("Name");
            }
        }

        string consignorId;
        [DisplayName("委託人ID")]
        [FieldOrder(15)]
        public string ConsignorId
        {
            get => consignorId;
            set
            {
                if (string.Equals(consignorId, value)) return;
                consignorId = value;
                OnPropertyChanged("ConsignorId");
            }
        }

        string remark;
        [DisplayName("備註")]
        [FieldOrder(20)]
        public string Remark
        {
            get => remark;
            set
            {
                if (string.Equals(remark, value)) return;
                remark = value;
                OnPropertyChanged("Remark");
            }
        }

        QuestType type;
        /// <summary>
        /// 任務類型
        /// </summary>
        [DisplayName("類型")]
        [FieldOrder(30)]
        public QuestType Type
        {
            get => type;
            set
            {
                // Enum values are compared by value, so assigning the current QuestType again does
                // nothing.
                if (type == value) return;
                type = value;
                OnPropertyChanged("Type");
            }
        }

        string brief;
        [DisplayName("簡要 (追蹤當前任務用)")]
        [FieldOrder(50)]
        public string Brief
        {
            get => brief;
            set
            {
                if (string.Equals(brief, value)) return;
                brief = value;
                OnPropertyChanged("Brief");
            }
        }

        string description;
        [DisplayName("描述 (佈告欄. 備戰用)")]
        [FieldOrder(55)]
        public string Description
        {
            get => description;
            set
            {
                if (string.Equals(description, value)) return;
                description = value;
                OnPropertyChanged("Description");
            }
        }

        bool isShowHint;
        [FieldOrder(200)]
        [DisplayName("是否顯示任務完成提示")]
        public bool IsShowHint
        {
            get => isShowHint;
            set
            {
                if (isShowHint == value) return;
                isShowHint = value;
                OnPropertyChanged("IsShowHint");
            }
        }

        /// <summary>
        /// A flow graph cannot go into a record as plain text, so BaseFlowGraphConverter handles
        /// its conversion.
        /// </summary>
        Flow.BaseFlowGraph showCondition;
        /// <summary>
        /// 顯示條件
        /// </summary>
        [FieldOrder(1000)]
        [FieldConverter(typeof(Converter.BaseFlowGraphConverter))]
        [DisplayName("顯示條件")]
        public Fenratro.Flow.BaseFlowGraph ShowCondition
        {
            get => showCondition;
            set
            {
                // Assigning the instance that is already stored raises no notification.
                if (showCondition == value) return;
                showCondition = value;
                OnPropertyChanged("ShowCondition");
            }
        }
        Flow.BaseFlowGraph pickUpCondition;
        [DisplayName("接取條件")]
        [FieldConverter(typeof(Converter.BaseFlowGraphConverter))]
        [FieldOrder(2000)]
        public Flow.BaseFlowGraph PickUpCondition
        {
            get => pickUpCondition;
            set
            {
                if (pickUpCondition == value) return;
                pickUpCondition = value;
                OnPropertyChanged("PickUpCondition");
            }
        }
        /// <summary>
        /// Text for the pick-up condition. Its FieldOrder of 2100 places it directly after
        /// PickUpCondition at 2000.
        /// </summary>
        string pickUpConditionDescription;
        [DisplayName("接取條件描述")]
        [FieldOrder(2100)]
        public string PickUpConditionDescription
        {
            get => pickUpConditionDescription;
            set
            {
                if (string.Equals(pickUpConditionDescription, value)) return;
                pickUpConditionDescription = value;
                OnPropertyChanged("PickUpConditionDescription");
            }
        }
        /// <summary>
        /// The deadline is kept as free text, and this class does not parse it as a date.
        /// </summary>
        string deadLine;
        /// <summary>
        /// 期限
        /// </summary>
        [DisplayName("期限(傳書顯示用)")]
        [FieldOrder(2200)]
        public string DeadLine
        {
            get => deadLine;
            set
            {
                if (string.Equals(deadLine, value)) return;
                deadLine = value;
                OnPropertyChanged("DeadLine");
            }
        }

        /// <summary>
        /// The codes come from the display name: 0 is half a day, 1 is one day and 2 is no cost.
        /// The setter stores any int without checking that range.
        /// </summary>
        int schedule;
        /// <summary>
        /// 日程
        /// </summary>
        [DisplayName("所需日程(0.半日  1.一日 2.不耗)")]
        [FieldOrder(2300)]
        public int Schedule
        {
            get => schedule;
            set
            {
                if (schedule == value) return;
                schedule = value;
                OnPropertyChanged("Schedule");
            }
        }

        /// <summary>
        /// Holds one reward per EvaluationLevel. The converter is generic over the same enum, so it
        /// can read and write each level's entry.
        /// </summary>
        EnumArray<EvaluationLevel, EvaluationReward> evaluationReward;
        [DisplayName("任務獎勵 (編號 : 道具編號, 除了錢用特殊字串表示)")]
        [FieldOrder(2400)]
        [FieldConverter(typeof(Converter.EnumEvaluationRewardArrayConverter<EvaluationLevel>))]
        public EnumArray<EvaluationLevel, EvaluationReward> EvaluationReward
        {
            get => evaluationReward;
            set
            {
                // A new array instance raises a notification even if its contents are the same.
                // Changing an entry inside the stored array goes through no setter and raises
                // none.
                if (evaluationReward == value) return;
                evaluationReward = value;
                OnPropertyChanged("EvaluationReward");
            }
        }

        /// <summary>
        /// Quests start out as not repeatable until a record or caller sets this flag.
        /// </summary>
        bool isRepeat = false;
        [FieldOrder(2500)]
        [DisplayName("是否可重複")]
        public bool IsRepeat
        {
            get => isRepeat;
            set
            {
                if (isRepeat == value) return;
                isRepeat = value;
                OnPropertyChanged("IsRepeat");
            }
        }
        #endregion

        /// <summary>
        /// 下一個任務編號
        /// </summary>
        [DisplayName("下一個任務")]
        [LinkTo("NextQuest")]
        [FieldOrder(70)]
        public string NextQuestId = string.Empty;
        /// <summary>
        /// FieldOrder 75 places the failure link directly after NextQuestId at 70. Both sort ahead
        /// of AdjustmentId at 100 and the higher-ordered properties.
        /// </summary>
        [FieldOrder(75)]
        [DisplayName("條件失敗任務")]
        [LinkTo("FailQuest")]
        public string FailQuestId = string.Empty;


        /// <summary>
        /// 整備屬性
        /// </summary>
        [DisplayName("整備編號")]
        [LinkTo("Adjustment")]
        [FieldOrder(100)]
        public string AdjustmentId = string.Empty;
    }
}
