using Fenratro.Data;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Picks the unit that acts next and hands it to the player (HUMAN) or to the AI.
    /// </summary>
    public class BeginUnit : BattleState
    {
        protected override void OnEnable()
        {
            base.OnEnable();
            fsm.Time = BattleEventToggleTime.BeginUnit;
            fsm.OnBattleEvent(BattleEventToggleTime.BeginUnit);
            if (fsm.OnEvent)
                return;

            if (SelectedUnit == null || SelectedUnit.IsEndUnit || SelectedUnit.faction != fsm.CurrentFaction)
                FirstUnitSelect();
            if (SelectedUnit == null)
                SendEvent(BattleStateMachine.ENDTURN);
            else
                SendEvent(SelectedUnit.faction == Faction.Player ? BattleStateMachine.HUMAN : BattleStateMachine.AI);
        }
    }
}
