/*
 * Defines one dialogue line: its speaker, emotion, message type, message, animation, Condition and
 * Behaviour graphs, and the talks that follow. Enum columns go through EnumConverter and the two
 * graphs through BaseFlowGraphConverter, with FieldOrder setting the column order from 10 to 1100.
 * Each id string carries a LinkTo naming the hidden, Filter-marked object field beside it.
 * Properties raise OnPropertyChanged only on a real change, while the id and object fields are
 * plain fields and raise nothing.
 */
using FileHelpers;
using Fenratro.Data.Converter;
using Fenratro.Flow;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Fenratro.Data
{
    public class Talk : Item
    {
        /// <summary>
        /// TalkerId has no initializer and starts as null, while FailTalkId and NextTalkId start as
        /// empty strings.
        /// </summary>
        [FieldOrder(10)]
        [DisplayName("NPC 編號(說話的人)")]
        [LinkTo("Talker")]
        public string TalkerId;
        [Filter]
        [FieldHidden]
        public Npc Talker;

        [FieldConverter(typeof(EnumConverter<EmotionType>))]
        [FieldOrder(30)]
        [DisplayName("情感")]
        public EmotionType EmotionType
        {
            get => emotionType;
            set
            {
                if (emotionType == value)
                    return;

                emotionType = value;
                OnPropertyChanged(nameof(EmotionType));
            }
        }
        [FieldOrder(100)]
        [DisplayName("訊息類型")]
        [FieldConverter(typeof(EnumConverter<MessageType>))]
        public MessageType MessageType
        {
            get => messageType;
            set
            {
                if (messageType == value)
                    return;

                messageType = value;
                OnPropertyChanged(nameof(MessageType));
            }
        }
        [DisplayName("訊息")]
        [FieldOrder(110)]
        public string Message
        {
            get => message;
            set
            {
                if (string.Equals(message, value))
                    return;

                message = value;
                OnPropertyChanged(nameof(Message));
            }
        }
        /// <summary>
        /// Paired by name with the LinkTo on FailTalkId below.
        /// </summary>
        [FieldHidden]
        [Filter]
        public Talk FailTalk;
        [LinkTo("FailTalk")]
        [FieldOrder(150)]
        [DisplayName("條件失敗對話編號")]
        public string FailTalkId = string.Empty;
        [DisplayName("下一個對話類型")]
        [FieldConverter(typeof(EnumConverter<TalkType>))]
        [FieldOrder(200)]
        public TalkType NextTalkType
        {
            get => nextTalkType;
            set
            {
                if (nextTalkType == value)
                    return;

                nextTalkType = value;
                OnPropertyChanged(nameof(NextTalkType));
            }
        }
        /// <summary>
        /// One id string links to a list of Talk objects in NextTalk, which starts empty rather
        /// than null.
        /// </summary>
        [DisplayName("下一個對話")]
        [FieldOrder(210)]
        [LinkTo("NextTalk")]
        public string NextTalkId = string.Empty;
        [FieldHidden]
        [Filter]
        public List<Talk> NextTalk = new List<Talk>();
        [DisplayName("動畫")]
        [FieldOrder(400)]
        public string Animation
        {
            get => animationName;
            set
            {
                // animationName starts as null, so a first assignment of "" still counts as a
                // change and notifies.
                if (string.Equals(animationName, value))
                    return;

                animationName = value;
                OnPropertyChanged(nameof(Animation));
            }
        }

        [DisplayName("條件")]
        [FieldConverter(typeof(BaseFlowGraphConverter))]
        [FieldOrder(1000)]
        public BaseFlowGraph Condition
        {
            get => condition;
            set
            {
                // Assigning the graph already stored raises no notification, and edits made inside
                // a graph go through no setter here.
                if (condition == value)
                    return;

                condition = value;
                OnPropertyChanged(nameof(Condition));
            }
        }
        [FieldConverter(typeof(BaseFlowGraphConverter))]
        [DisplayName("行為")]
        [FieldOrder(1100)]
        public BaseFlowGraph Behaviour
        {
            get => behaviour;
            set
            {
                if (behaviour == value)
                    return;

                behaviour = value;
                OnPropertyChanged(nameof(Behaviour));
            }
        }
        /// <summary>
        /// message starts empty, the enum fields take their types' default values, and the graph
        /// fields start as null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string message = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EmotionType emotionType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageType messageType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TalkType nextTalkType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string animationName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fenratro.Flow.BaseFlowGraph condition;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fenratro.Flow.BaseFlowGraph behaviour;
    }
}
