namespace Fenratro.FSM.StateMachines
{
    public class MainStateMachine : GameStateMachine
    {
    }
}
