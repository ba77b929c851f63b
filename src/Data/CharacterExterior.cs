/*
 * Holds one character's appearance record (names, portrait, model, animation mapping, height,
 * gender, size and preferred item categories) as a tab-delimited row for FileHelpers, with the
 * FieldOrder values fixing column order. Every property setter compares the new value with its
 * backing field and raises OnPropertyChanged with the property name only on an actual change, so
 * bound views refresh once per real edit. Backing fields carry the defaults a fresh record starts
 * with, and the id constructor seeds Remark from the id.
 */
using FileHelpers;

using Fenratro.Data.Converter;
using Fenratro.Flow;

using MessagePack;

namespace Fenratro.Data
{
    /// <summary>
    /// Each record is one line with columns split by a tab character; non-string columns rely on
    /// the converters named on their properties.
    /// </summary>
    [DelimitedRecord("\t")]
    public class CharacterExterior : Item
    {
        /// <summary>
        /// Setting a value equal to the current one (ordinal string comparison, null equal to null)
        /// returns early, so no change event fires; the other string properties follow the same
        /// rule.
        /// </summary>
        [DisplayName("備註")]
        [FieldOrder(10)]
        public string Remark
        {
            get { return _Remark; }
            set
            {
                if (string.Equals(_Remark, value))
                    return;
                _Remark = value;
                OnPropertyChanged("Remark");
            }
        }

        [DisplayName("姓")]
        [FieldOrder(20)]
        public string SurName
        {
            get { return _SurName; }
            set
            {
                if (string.Equals(_SurName, value))
                    return;
                _SurName = value;
                OnPropertyChanged("SurName");
            }
        }

        [DisplayName("名")]
        [FieldOrder(30)]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (string.Equals(_Name, value))
                    return;
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        [DisplayName("稱號")]
        [FieldOrder(40)]
        public string Nickname
        {
            get { return _Nickname; }
            set
            {
                if (string.Equals(_Nickname, value))
                    return;
                _Nickname = value;
                OnPropertyChanged("Nickname");
            }
        }

        [DisplayName("人物立繪")]
        [FieldOrder(50)]
        public string Protrait
        {
            get { return _Protrait; }
            set
            {
                if (string.Equals(_Protrait, value))
                    return;
                _Protrait = value;
                OnPropertyChanged("Protrait");
            }
        }

        [DisplayName("人物描述")]
        [FieldOrder(60)]
        public string Description
        {
            get { return _Description; }
            set
            {
                if (string.Equals(_Description, value))
                    return;
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Parsed from and written to its column by EnumConverter&lt;Gender&gt;; Size below uses
        /// the matching converter for its own enum.
        /// </summary>
        [DisplayName("性別")]
        [FieldOrder(70)]
        [FieldConverter(typeof(EnumConverter<Gender>))]
        public Gender Gender
        {
            get { return _Gender; }
            set
            {
                if (_Gender == value)
                    return;
                _Gender = value;
                OnPropertyChanged("Gender");
            }
        }

        [DisplayName("體型")]
        [FieldOrder(80)]
        [FieldConverter(typeof(EnumConverter<Size>))]
        public Size Size
        {
            get { return _Size; }
            set
            {
                if (_Size == value)
                    return;
                _Size = value;
                OnPropertyChanged("Size");
            }
        }

        [DisplayName("模型")]
        [FieldOrder(90)]
        public string Model
        {
            get { return _Model; }
            set
            {
                if (string.Equals(_Model, value))
                    return;
                _Model = value;
                OnPropertyChanged("Model");
            }
        }

        [DisplayName("動作對應ID")]
        [FieldOrder(100)]
        public string AnimMapId
        {
            get { return _AnimMapId; }
            set
            {
                if (string.Equals(_AnimMapId, value))
                    return;
                _AnimMapId = value;
                OnPropertyChanged("AnimMapId");
            }
        }

        /// <summary>
        /// Order 105 places Height between AnimMapId (100) and PreferenceType (110) without
        /// renumbering. The equality check is an exact float comparison, so 1.5 and 1.5000001 count
        /// as different and raise a change.
        /// </summary>
        [DisplayName("身高(M)")]
        [FieldOrder(105)]
        public float Height
        {
            get { return _Height; }
            set
            {
                if (_Height == value)
                    return;
                _Height = value;
                OnPropertyChanged("Height");
            }
        }

        /// <summary>
        /// The equality test compares list references, so adding or removing categories in the
        /// existing list raises no change event; only assigning a different list does.
        /// </summary>
        [DisplayName("人物喜好")]
        [FieldOrder(110)]
        [FieldConverter(typeof(EnumListConverter<PropsCategory>))]
        public System.Collections.Generic.List<PropsCategory> PreferenceType
        {
            get { return _PreferenceType; }
            set
            {
                if (_PreferenceType == value)
                    return;
                _PreferenceType = value;
                OnPropertyChanged("PreferenceType");
            }
        }

        [DisplayName("是否顯示立繪(對話)")]
        [FieldOrder(120)]
        public bool IsShowProtrait
        {
            get { return _IsShowProtrait; }
            set
            {
                if (_IsShowProtrait == value)
                    return;
                _IsShowProtrait = value;
                OnPropertyChanged("IsShowProtrait");
            }
        }

        /// <summary>
        /// These string fields start as null, unlike Model and AnimMapId below, which start empty.
        /// </summary>
        private string _Remark;
        private string _SurName;
        private string _Name;
        private string _Nickname;
        private string _Protrait;
        private string _Description;
        private System.Collections.Generic.List<PropsCategory> _PreferenceType;

        /// <summary>
        /// Defaults for a new record: Male, size S, height 1.5, portrait shown in dialogue.
        /// </summary>
        private Gender _Gender = Gender.Male;
        private Size _Size = Size.S;

        private string _Model = string.Empty;
        private string _AnimMapId = string.Empty;
        private float _Height = 1.5f;

        private bool _IsShowProtrait = true;

        public CharacterExterior() { }

        /// <summary>
        /// Assigns Id directly, then sets Remark through its property so a change event fires with
        /// the id as the remark text.
        /// </summary>
        public CharacterExterior(string id)
        {
            this.Id = id;
            Remark = id;
        }
    }
}
