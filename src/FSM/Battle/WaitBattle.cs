namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// The battle machine's start: it waits for StartBattle, whose FINISHED leads to InitBattle.
    /// </summary>
    public class WaitBattle : BattleState
    {
    }
}
