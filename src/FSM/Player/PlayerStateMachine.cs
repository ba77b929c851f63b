using Fenratro.Actor;

namespace Fenratro.FSM.Player
{
    public class PlayerStateMachine : GameStateMachine
    {
        public bool IsPause { get; set; }
        public ActorController ActorController { get; set; }
    }
}
