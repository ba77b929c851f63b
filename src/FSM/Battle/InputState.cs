/*
 * Adds nothing to BattleState; WaitInput is built on it.
 */
namespace Fenratro.FSM.Battle
{
    public class InputState : BattleState
    {
    }
}
