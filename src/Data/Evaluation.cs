/*
 * Describes one evaluation record with text fields and two enum-keyed tables: point descriptions
 * with scores, and rewards with counts per level. Properties notify through OnPropertyChanged only
 * when the new value differs from the stored one, and FieldOrder sets their column order from 10
 * to 40. Both tables are read and written through the enum-array converters named in their
 * FieldConverter attributes.
 */
using FileHelpers;
using Fenratro.Data.Converter;
using Fenratro.Flow.Battle;
using Fenratro.Utility;
using MessagePack;
using System.ComponentModel;
using System.Diagnostics;
using UnityEngine;

namespace Fenratro.Data
{
    public class Evaluation : Item
    {
        [FieldOrder(10)]
        [DisplayName("名稱")]
        public string Name
        {
            get => name;
            set
            {
                // name, remark and description start as null, and string.Equals treats null and ""
                // as different, so a first assignment of "" still stores it and raises a change.
                if (string.Equals(name, value))
                    return;

                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [FieldOrder(15)]
        [DisplayName("備註")]
        public string Remark
        {
            get => remark;
            set
            {
                if (string.Equals(remark, value))
                    return;

                remark = value;
                OnPropertyChanged(nameof(Remark));
            }
        }

        [FieldOrder(20)]
        [DisplayName("描述 (記事本用)")]
        public string Description
        {
            get => description;
            set
            {
                if (string.Equals(description, value))
                    return;

                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        [FieldConverter(typeof(EnumEvaluationPointArrayConverter<EvaluationPoint>))]
        [DisplayName("評價點資訊")]
        [FieldOrder(30)]
        public EnumArray<EvaluationPoint, EvaluationPointInfo> EvaluationPointInfo
        {
            get => evaluationPointInfo;
            set
            {
                // Writing an entry inside the current EnumArray goes through no setter here, so a
                // change is only raised when a table object itself is assigned.
                if (evaluationPointInfo == value)
                    return;

                evaluationPointInfo = value;
                OnPropertyChanged(nameof(EvaluationPointInfo));
            }
        }

        [FieldOrder(40)]
        [DisplayName("評價獎勵 (編號 : 道具編號, 除了錢用特殊字串表示)")]
        [FieldConverter(typeof(EnumEvaluationRewardArrayConverter<EvaluationLevel>))]
        public EnumArray<EvaluationLevel, EvaluationReward> EvaluationReward
        {
            get => evaluationReward;
            set
            {
                if (evaluationReward == value)
                    return;

                evaluationReward = value;
                OnPropertyChanged(nameof(EvaluationReward));
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string remark;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EnumArray<EvaluationPoint, EvaluationPointInfo> evaluationPointInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EnumArray<EvaluationLevel, EvaluationReward> evaluationReward;
    }

    #region Evaluation

    /// <summary>
    /// One row of the point table: a text and an integer, held in public fields that raise no
    /// change notification.
    /// </summary>
    public class EvaluationPointInfo
    {
        [DisplayName("描述")]
        public string Description;
        [DisplayName("分數")]
        public int Value;
    }

    /// <summary>
    /// One reward entry per evaluation level: an id and a quantity, held in public fields with no
    /// change notification.
    /// </summary>
    public class EvaluationReward
    {
        [DisplayName("編號")]
        public string Id;
        [DisplayName("數量")]
        public int Count;
    }

    #endregion Evaluation
}
