using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Features
{
    /// <summary>
    /// An NPC's model with its table row and the behaviour it was built for.
    /// </summary>
    public class NpcComponent : ObjectComponent
    {
        public NpcComponent(GameObject model, Npc npc, CharacterBehaviourData behaviour) : base(model)
        {
            Npc = npc;
            Behaviour = behaviour;
        }

        public Npc Npc { get; set; }
        public CharacterBehaviourData Behaviour { get; set; }
    }
}
