namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// A unit that the game plays takes its turn; for now it stands and ends.
    /// </summary>
    public class AIAction : BattleState
    {
        /// <summary>
        /// Seconds an AI unit takes before it ends.
        /// </summary>
        public const float ThinkTime = 0.5f;

        protected override async void OnEnable()
        {
            base.OnEnable();
            await ThinkTime;
            if (fsm.enabledState == this)
                SendEvent(BattleStateMachine.ENDUNIT);
        }
    }
}
