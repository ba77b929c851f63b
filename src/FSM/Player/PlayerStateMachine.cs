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
        private ActorController actorController;

        public bool IsPause { get; set; }

        /// <summary>
        /// The player model's actor unless one was set.
        /// </summary>
        public ActorController ActorController
        {
            get => actorController != null ? actorController : Game.EntityManager.GetPlayerEntity()?.GetComponent<ActorController>();
            set => actorController = value;
        }

        public GameObject Model => Game.EntityManager.GetPlayerEntity()?.GetComponent<ObjectComponent>()?.Model;

        private void Awake()
        {
            Turn.Build(this);
        }
    }
}
