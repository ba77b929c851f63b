/*
 * Describes a character's look as a tab-delimited record. It holds a description, gender and size
 * enums, and model part names for the element model, hair, head and body. It also has a
 * ColorChannel for clothing colours and attachment slots for hands, pelvis and back. Gender and
 * Size go through EnumConverter, while BodyColor is kept in a single column as JSON via
 * JsonConverter<ColorChannel>. Every string field starts as string.Empty, and every setter raises
 * OnPropertyChanged only when the value actually changes.
 */
using Fenratro.Data.Converter;
using FileHelpers;
using System.Diagnostics;

namespace Fenratro.Data
{
    /// <summary>
    /// Each line is split on tab characters, and a property's column position follows its
    /// FieldOrder value, not its place in the class.
    /// </summary>
    [DelimitedRecord("\t")]
    public class Appearance : Item
    {

        /// <summary>
        /// The parameterless constructor creates an instance that carries only the field defaults
        /// declared below.
        /// </summary>
        public Appearance()
        {
        }


        /// <summary>
        /// Starts as string.Empty rather than null, so an appearance built in code has no null text
        /// fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string description = string.Empty;
        [FieldOrder(10)]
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
        /// A new appearance defaults to Gender.Male until a value is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Gender gender = Gender.Male;
        /// <summary>
        /// EnumConverter&lt;Gender&gt; handles the text-to-Gender mapping for this column, in both
        /// directions.
        /// </summary>
        [DisplayName("性別")]
        [FieldOrder(20)]
        [FieldConverter(typeof(EnumConverter<Gender>))]
        public Gender Gender
        {
            get => gender;
            set {
                if (gender == value)
                    return;
                gender = value;
                OnPropertyChanged(nameof(Gender));
            }
        }

        /// <summary>
        /// The body size defaults to Size.S.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Size size = Size.S;
        [DisplayName("體型")]
        [FieldOrder(30)]
        [FieldConverter(typeof(EnumConverter<Size>))]
        public Size Size
        {
            get => size;
            set {
                if (size == value)
                    return;
                size = value;
                OnPropertyChanged(nameof(Size));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string elementModel = string.Empty;
        [DisplayName("素體模型")]
        [FieldOrder(40)]
        public string ElementModel
        {
            get => elementModel;
            set {
                if (string.Equals(elementModel, value))
                    return;
                elementModel = value;
                OnPropertyChanged(nameof(ElementModel));
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string hair = string.Empty;
        [DisplayName("頭髮")]
        [FieldOrder(50)]
        public string Hair
        {
            get => hair;
            set {
                if (string.Equals(hair, value))
                    return;
                hair = value;
                OnPropertyChanged(nameof(Hair));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string head = string.Empty;
        [DisplayName("頭部")]
        [FieldOrder(60)]
        public string Head
        {
            get => head;
            set {
                if (string.Equals(head, value))
                    return;
                head = value;
                OnPropertyChanged(nameof(Head));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string body = string.Empty;
        [DisplayName("身體")]
        [FieldOrder(70)]
        public string Body
        {
            get => body;
            set {
                if (string.Equals(body, value))
                    return;
                body = value;
                OnPropertyChanged(nameof(Body));
            }
        }

        /// <summary>
        /// Each instance gets its own ColorChannel, so appearances never share a colour object. A
        /// new one is all white with opacity 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ColorChannel bodyColor = new ColorChannel();
        [DisplayName("衣服顏色")]
        [FieldOrder(80)]
        [FieldConverter(typeof(JsonConverter<ColorChannel>))]
        public ColorChannel BodyColor
        {
            get => bodyColor;
            set {
                // This is reference equality. A new ColorChannel with identical colours still
                // counts as a change, while editing a channel on the current object raises
                // nothing.
                if (bodyColor == value)
                    return;
                bodyColor = value;
                OnPropertyChanged(nameof(BodyColor));
            }
        }

        /// <summary>
        /// The attachment slots jump from BodyColor's order of 80 to 510 and above, which places
        /// them after every other column.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string hand_L = string.Empty;
        [DisplayName("左手")]
        [FieldOrder(510)]
        public string Hand_L
        {
            get => hand_L;
            set {
                if (string.Equals(hand_L, value))
                    return;
                hand_L = value;
                OnPropertyChanged(nameof(Hand_L));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string hand_R = string.Empty;
        [DisplayName("右手")]
        [FieldOrder(520)]
        public string Hand_R
        {
            get => hand_R;
            set {
                if (string.Equals(hand_R, value))
                    return;
                hand_R = value;
                OnPropertyChanged(nameof(Hand_R));
            }
        }
        /// <summary>
        /// The three pelvis slots (front 530, left 540, right 550) follow the hands in that order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string pelvis_F = string.Empty;
        [DisplayName("腰部前面")]
        [FieldOrder(530)]
        public string Pelvis_F
        {
            get => pelvis_F;
            set {
                if (string.Equals(pelvis_F, value))
                    return;
                pelvis_F = value;
                OnPropertyChanged(nameof(Pelvis_F));
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string pelvis_L = string.Empty;
        [DisplayName("腰部左邊")]
        [FieldOrder(540)]
        public string Pelvis_L
        {
            get => pelvis_L;
            set {
                if (string.Equals(pelvis_L, value))
                    return;
                pelvis_L = value;
                OnPropertyChanged(nameof(Pelvis_L));
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string pelvis_R = string.Empty;
        [DisplayName("腰部右邊")]
        [FieldOrder(550)]
        public string Pelvis_R
        {
            get => pelvis_R;
            set {
                if (string.Equals(pelvis_R, value))
                    return;
                pelvis_R = value;
                OnPropertyChanged(nameof(Pelvis_R));
            }
        }
        /// <summary>
        /// The back slot has the highest order, 560, so it is the last column of the record.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string spine1_B = string.Empty;
        [DisplayName("背後")]
        [FieldOrder(560)]
        public string Spine1_B
        {
            get => spine1_B;
            set {
                if (string.Equals(spine1_B, value))
                    return;
                spine1_B = value;
                OnPropertyChanged(nameof(Spine1_B));
            }
        }
    }
}
