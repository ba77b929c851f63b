namespace Fenratro.FSM.NPC
{
    /// <summary>
    /// The resting state of the player's and the NPCs' machines.
    /// </summary>
    public class Idle : GameState<GameStateMachine>
    {
    }
}
