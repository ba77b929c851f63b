namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Plays the unit's skill that UnitPlayAbilityEventArgs brings (queued with any other skill
    /// events), then the unit ends.
    /// </summary>
    public class PlayAbility : BattleState
    {
        protected override async void OnEnable()
        {
            base.OnEnable();
            if (fsm.eventArgs is UnitPlayAbilityEventArgs e)
                Manager.CreateSkillEvent(e.Attacker, e.Point, e.UseSkill, e.Defender);
            await Manager.Process();
            SendEvent(BattleStateMachine.FINISHED);
        }
    }
}
