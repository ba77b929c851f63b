using Fenratro.Battle;
using Fenratro.Data;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Starts the current faction's turn (the first one at turn 1): its units may act again.
    /// </summary>
    public class BeginTurn : BattleState
    {
        /// <summary>
        /// The order in which the factions take their turns.
        /// </summary>
        public static readonly Faction[] Order = { Faction.Player, Faction.Teamofplayer, Faction.Enemy };

        protected override void OnEnable()
        {
            base.OnEnable();
            if (fsm.Turn == 0)
            {
                fsm.CurrentFaction = NextFaction(fsm, Order[Order.Length - 1]);
                fsm.Turn = 1;
            }
            fsm.Time = BattleEventToggleTime.BeginTurn;
            fsm.OnBattleEvent(BattleEventToggleTime.BeginTurn);
            if (fsm.OnEvent)
                return;

            foreach (WuxiaUnit unit in fsm[fsm.CurrentFaction])
                unit.OnTurnStart();
            SendEvent(BattleStateMachine.FINISHED);
        }

        /// <summary>
        /// The faction after the given one in Order (going round) that has units; the given one
        /// when no other has.
        /// </summary>
        public static Faction NextFaction(BattleStateMachine fsm, Faction faction)
        {
            int index = System.Array.IndexOf(Order, faction);
            for (int i = 1; i <= Order.Length; i++)
            {
                Faction next = Order[(index + i) % Order.Length];
                if (fsm[next].Count > 0)
                    return next;
            }
            return faction;
        }
    }
}
