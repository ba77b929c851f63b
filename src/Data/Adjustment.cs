/*
 * Defines an adjustment record whose properties map to columns ordered by FieldOrder and labelled
 * by DisplayName. It holds text fields, a recommended and an opposed Element, party size limits,
 * lists of required and barred member ids, and a follow-on cinematic id. Each setter compares the
 * incoming value with the stored one and returns early when they match. OnPropertyChanged, which
 * comes from the Item base, therefore fires only on a real change. The two member lists are read
 * and written through StringListConverter.
 */
using System.Collections.Generic;
using System.Diagnostics;
using FileHelpers;
using Fenratro.Data.Converter;

namespace Fenratro.Data
{
    public class Adjustment : Item
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string name;
        [FieldOrder(10)]
        [DisplayName("名稱")]
        public string Name
        {
            get => name;
            set {
                // The static string.Equals compares ordinally and treats two nulls as equal, so
                // assigning null to a null name raises no notification.
                if (string.Equals(name, value))
                    return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string remark;
        [DisplayName("備註")]
        [FieldOrder(20)]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string description;
        [FieldOrder(30)]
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Element recommendationElement;
        [DisplayName("建議功體")]
        [FieldOrder(40)]
        public Element RecommendationElement
        {
            get => recommendationElement;
            set {
                // Element values are compared with ==, so setting the current element again is a
                // no-op and raises no event.
                if (recommendationElement == value)
                    return;
                recommendationElement = value;
                OnPropertyChanged(nameof(RecommendationElement));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Element opposeElement;
        [FieldOrder(50)]
        [DisplayName("不建議功體")]
        public Element OpposeElement
        {
            get => opposeElement;
            set {
                if (opposeElement == value)
                    return;
                opposeElement = value;
                OnPropertyChanged(nameof(OpposeElement));
            }
        }

        /// <summary>
        /// The minimum defaults to 1 member. Neither this setter nor MaxPartyCount checks the
        /// other, so a record can hold a minimum above its maximum.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int minPartyCount = 1;
        [FieldOrder(55)]
        [DisplayName("最少出戰人數")]
        public int MinPartyCount
        {
            get => minPartyCount;
            set {
                if (minPartyCount == value)
                    return;
                minPartyCount = value;
                OnPropertyChanged(nameof(MinPartyCount));
            }
        }

        /// <summary>
        /// The maximum defaults to 4 members.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int maxPartyCount = 4;
        [FieldOrder(60)]
        [DisplayName("最多出戰人數")]
        public int MaxPartyCount
        {
            get => maxPartyCount;
            set {
                if (maxPartyCount == value)
                    return;
                maxPartyCount = value;
                OnPropertyChanged(nameof(MaxPartyCount));
            }
        }

        /// <summary>
        /// Starts as an empty list, so a record that never sets this column still exposes a list
        /// rather than null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<string> mustMember = new List<string>();
        [DisplayName("必定出戰隊友")]
        [FieldOrder(70)]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> MustMember
        {
            get => mustMember;
            set {
                // This is a reference comparison. Adding or removing names in the existing list
                // raises no notification; only assigning a different list instance does.
                if (mustMember == value)
                    return;
                mustMember = value;
                OnPropertyChanged(nameof(MustMember));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<string> prohibitMember = new List<string>();
        [FieldOrder(80)]
        [DisplayName("無法出戰隊友")]
        [FieldConverter(typeof(StringListConverter))]
        public List<string> ProhibitMember
        {
            get => prohibitMember;
            set {
                if (prohibitMember == value)
                    return;
                prohibitMember = value;
                OnPropertyChanged(nameof(ProhibitMember));
            }
        }

        /// <summary>
        /// Holds the id of the cinematic that plays next. It starts null, unlike the Appearance
        /// strings, which start empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string cinematicId;
        [DisplayName("接續演出編號")]
        [FieldOrder(90)]
        public string CinematicId
        {
            get => cinematicId;
            set {
                if (string.Equals(cinematicId, value))
                    return;
                cinematicId = value;
                OnPropertyChanged(nameof(CinematicId));
            }
        }

    }
}
