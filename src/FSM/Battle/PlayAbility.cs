namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Plays the queued skill of the unit, then the unit ends.
    /// </summary>
    public class PlayAbility : BattleState
    {
        protected override async void OnEnable()
        {
            base.OnEnable();
            await Manager.Process();
            SendEvent(BattleStateMachine.FINISHED);
        }
    }
}
