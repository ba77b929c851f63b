using Fenratro.FSM;

namespace Fenratro.Features
{
    public class NPCStateMachine : GameStateMachine
    {
        public bool IsPause { get; set; }
    }
}
