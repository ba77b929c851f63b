using System;
using Fenratro.Features;
using Fenratro.Flow;
using UnityEngine;

namespace Fenratro.Data
{
    public class CharacterBehaviourData
    {
        public CharacterBehaviourData(CharacterBehaviour item)
        {
        }
        public void Revert(CharacterBehaviour item)
        { throw new NotImplementedException(); }
        public Vector3 Position { get; set; }
        public Vector3 Forward { get; set; }
        public BaseFlowGraph InteractiveEvent { get; set; }
        public BaseFlowGraph CreateCondition { get; set; }
        public string SchedulerId { get; set; }
        public string Animation { get; set; }
        public bool IsTurn { get; set; }
    }
}
