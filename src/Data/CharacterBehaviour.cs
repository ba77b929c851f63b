/*
 * Describes one NPC behaviour row read from a table by FileHelpers: FieldOrder sets each field's
 * column order, DisplayName labels it, and converters turn cells into vectors and flow graphs.
 */
using FileHelpers;
using Fenratro.Data.Converter;
using Fenratro.Flow;
using UnityEngine;

namespace Fenratro.Data
{
    /// <summary>
    /// One behaviour of an NPC: where it stands, what it plays and does when met.
    /// </summary>
    public class CharacterBehaviour : Item
    {
        [DisplayName("位置")]
        [FieldOrder(10)]
        [FieldConverter(typeof(Vector3Converter))]
        public Vector3 Position;

        [DisplayName("方向")]
        [FieldOrder(20)]
        [FieldConverter(typeof(Vector3Converter))]
        public Vector3 Forward;

        [DisplayName("動畫")]
        [FieldOrder(30)]
        public string Animation;

        [DisplayName("排程編號")]
        [FieldOrder(40)]
        public string SchedulerId;

        [DisplayName("對話時是否轉向")]
        [FieldOrder(50)]
        public bool IsTurn;

        /// <summary>
        /// Both graph fields come from graph JSON through BaseFlowGraphConverter;
        /// CharacterBehaviourData does not save them, so its Revert reads them again from this row.
        /// </summary>
        [DisplayName("互動事件")]
        [FieldOrder(60)]
        [FieldConverter(typeof(BaseFlowGraphConverter))]
        public BaseFlowGraph InteractiveEvent;

        [DisplayName("生成條件")]
        [FieldOrder(70)]
        [FieldConverter(typeof(BaseFlowGraphConverter))]
        public BaseFlowGraph CreateCondition;
    }
}
