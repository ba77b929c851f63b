/*
 * Holds one buffer record as properties that the FileHelpers attributes map to table columns,
 * ordered by FieldOrder from 5 for Name up to 60 for BufferEffect. Each setter compares the
 * incoming value with its backing field. It stores the value and calls OnPropertyChanged with the
 * property's name only when the two differ, so listeners hear real changes only. The backing
 * fields are declared at the bottom and hidden from the debugger, so a debugger shows the
 * properties instead.
 */
using FileHelpers;
using Fenratro.Data;
using Fenratro.Data.Converter;
using Fenratro.Flow.Battle;
using System.ComponentModel;
using System.Diagnostics;

namespace Fenratro.Data
{
    public class Buffer : Item
    {
        [DisplayName("名稱")]
        [FieldOrder(5)]
        public string Name
        {
            get => name;
            set
            {
                // string.Equals is an ordinal comparison, so a change only in letter case still
                // counts as a change and is stored and announced.
                if (string.Equals(name, value))
                    return;

                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [FieldOrder(10)]
        [DisplayName("描述")]
        public string Desc
        {
            get => desc;
            set
            {
                if (string.Equals(desc, value))
                    return;

                desc = value;
                OnPropertyChanged(nameof(Desc));
            }
        }

        [DisplayName("備註")]
        [FieldOrder(20)]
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

        [FieldOrder(30)]
        [DisplayName("圖片")]
        public string IconName
        {
            get => iconName;
            set
            {
                // iconName has no initializer and starts as null, unlike name, desc and remark, so
                // the first assignment of an empty string still counts as a change and raises a
                // notification.
                if (string.Equals(iconName, value))
                    return;

                iconName = value;
                OnPropertyChanged(nameof(IconName));
            }
        }

        [DisplayName("效果面向")]
        [FieldOrder(40)]
        public BufferOriented Oriented
        {
            get => oriented;
            set
            {
                if (oriented == value)
                    return;

                oriented = value;
                OnPropertyChanged(nameof(Oriented));
            }
        }

        [FieldOrder(50)]
        [DisplayName("持續作用次數")]
        public int Times
        {
            get => times;
            set
            {
                if (times == value)
                    return;

                times = value;
                OnPropertyChanged(nameof(Times));
            }
        }

        [DisplayName("是否可疊加(數字=疊加層數)")]
        [FieldOrder(55)]
        public int Overlay
        {
            get => overlay;
            set
            {
                if (overlay == value)
                    return;

                overlay = value;
                OnPropertyChanged(nameof(Overlay));
            }
        }

        /// <summary>
        /// FieldConverter sends this column's text through BufferBehaviourConverter rather than a
        /// default conversion.
        /// </summary>
        [DisplayName("增益效果")]
        [FieldConverter(typeof(BufferBehaviourConverter))]
        [FieldOrder(60)]
        public BufferBehaviourGraph BufferEffect
        {
            get => bufferEffect;
            set
            {
                // Assigning the graph already stored raises no notification, and edits made inside
                // the graph go through no setter here, so they are not announced by this property.
                if (bufferEffect == value)
                    return;

                bufferEffect = value;
                OnPropertyChanged(nameof(BufferEffect));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string desc = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string remark = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string iconName;

        /// <summary>
        /// The orientation defaults to BufferOriented.None until a value is set or loaded.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BufferOriented oriented = BufferOriented.None;

        /// <summary>
        /// times and overlay both start at 0 until they are set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int times;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int overlay;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BufferBehaviourGraph bufferEffect;
    }
}
