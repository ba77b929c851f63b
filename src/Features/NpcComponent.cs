using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Features
{
    public class NpcComponent
    {
        public NpcComponent(GameObject model, Npc npc, CharacterBehaviourData behaviour)
        {
        }
        public GameObject Model { get; set; }
        public CharacterBehaviourData Behaviour { get; set; }
    }
}
