/*
 * Holds a dictionary of eleven keys preset with boolean flags, a message record with its sender,
 * text and appearance condition graph, and a base class that resolves a stored id to a cached game
 * data item on first access.
 */
using FileHelpers;

using Fenratro.Flow;
using Fenratro.Utility;

using MessagePack;

using Newtonsoft.Json;


namespace Fenratro.Data
{
    /// <summary>
    /// The constructor seeds keys in0101 through in0111, with only in0101 set to true.
    /// </summary>
    public class Student : EventBasedDictionary<string, bool>
    {
        public Student()
        {
            Add("in0101", true);
            Add("in0102", false);
            Add("in0103", false);
            Add("in0104", false);
            Add("in0105", false);
            Add("in0106", false);
            Add("in0107", false);
            Add("in0108", false);
            Add("in0109", false);
            Add("in0110", false);
            Add("in0111", false);
        }
    }

    public class Messaging : Item
    {
        [DisplayName("角色外觀編號(傳訊息的人)")]
        [FieldOrder(10)]
        public string ExteriorId
        {
            get { return _ExteriorId; }
            set
            {
                if (string.Equals(_ExteriorId, value))
                    return;
                _ExteriorId = value;
                OnPropertyChanged("ExteriorId");
            }
        }

        [DisplayName("備註")]
        [FieldOrder(15)]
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

        [DisplayName("訊息")]
        [FieldOrder(20)]
        public string Message
        {
            get { return _Message; }
            set
            {
                if (string.Equals(_Message, value))
                    return;
                _Message = value;
                OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Converted to and from text by BaseFlowGraphConverter; the equality check compares
        /// references, so only assigning a different graph object raises a change.
        /// </summary>
        [DisplayName("出現條件")]
        [FieldOrder(30)]
        [FieldConverter(typeof(Converter.BaseFlowGraphConverter))]
        public BaseFlowGraph AppearCondition
        {
            get { return _AppearCondition; }
            set
            {
                if (_AppearCondition == value)
                    return;
                _AppearCondition = value;
                OnPropertyChanged("AppearCondition");
            }
        }

        private string _ExteriorId;
        private string _Remark = string.Empty;
        private string _Message;
        private BaseFlowGraph _AppearCondition;
    }

    /// <summary>
    /// Only Id is meant to be persisted; the resolved item is marked ignored for both JSON and
    /// MessagePack.
    /// </summary>
    public abstract class TableData<T> where T : Item
    {
        public string Id;

        [JsonIgnore]
        [IgnoreMember]
        public T Item
        {
            get
            {
                // On first read the item is looked up by Id in Game.Data and cached. A missing
                // item returns default without caching, so each later read retries the lookup;
                // assigning null through the setter also forces a fresh lookup.
                if (item == null)
                {
                    T _item = Game.Data.Get<T>(Id);
                    if (_item == null)
                        return default(T);
                    item = _item;
                }
                return item;
            }
            set
            {
                item = value;
            }
        }
        [JsonIgnore]
        [IgnoreMember]
        protected T item;
    }
}
