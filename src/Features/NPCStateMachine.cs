using System.Linq;
using Fenratro.FSM;
using Fenratro.FSM.NPC;
using UnityEngine;

namespace Fenratro.Features
{
    /// <summary>
    /// An NPC's machine: Idle, and Turn on TURN (TrunEventArgs) back to Idle. It drives the model
    /// of the NPC entity it belongs to; while paused it holds.
    /// </summary>
    public class NPCStateMachine : GameStateMachine
    {
        public bool IsPause { get; set; }

        /// <summary>
        /// The model of the NPC entity that holds this machine.
        /// </summary>
        public GameObject Model => Game.EntityManager.GetEntities(EntityType.NPC)
            .FirstOrDefault(e => e.GetComponent<NPCStateMachine>() == this)?.GetComponent<NpcComponent>()?.Model;

        private void Awake()
        {
            Turn.Build(this);
        }
    }
}
