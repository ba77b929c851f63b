using Fenratro.Flow;
using MessagePack;
using UnityEngine;

namespace Fenratro.Data
{
    /// <summary>
    /// An NPC behaviour's state, copied from its CharacterBehaviour row. The graphs are not saved:
    /// Revert takes them from the row again.
    /// </summary>
    public class CharacterBehaviourData
    {
        public CharacterBehaviourData()
        {
        }

        public CharacterBehaviourData(CharacterBehaviour item)
        {
            Revert(item);
        }

        public void Revert(CharacterBehaviour item)
        {
            Position = item.Position;
            Forward = item.Forward;
            InteractiveEvent = item.InteractiveEvent;
            CreateCondition = item.CreateCondition;
            SchedulerId = item.SchedulerId;
            Animation = item.Animation;
            IsTurn = item.IsTurn;
        }

        public Vector3 Position { get; set; }
        public Vector3 Forward { get; set; }
        [IgnoreMember]
        public BaseFlowGraph InteractiveEvent { get; set; }
        [IgnoreMember]
        public BaseFlowGraph CreateCondition { get; set; }
        public string SchedulerId { get; set; }
        public string Animation { get; set; }
        public bool IsTurn { get; set; }
    }
}
