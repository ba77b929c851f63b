using Fenratro.Actor;
using Fenratro.Features;
using Fenratro.FSM.NPC;
using UnityEngine;

namespace Fenratro.FSM.Player
{
    /// <summary>
    /// The player's machine: Idle, and Turn on TURN (TrunEventArgs) back to Idle; while paused it
    /// holds.
    /// </summary>
    public class PlayerStateMachine : GameStateMachine
    {
        public bool IsPause { get; set; }

        public ActorController ActorController => Game.EntityManager.GetPlayerEntity()?.GetComponent<ActorController>();

        public GameObject Model => Game.EntityManager.GetPlayerEntity()?.GetComponent<ObjectComponent>()?.Model;

        private void Awake()
        {
            Turn.Build(this);
        }
    }
}
