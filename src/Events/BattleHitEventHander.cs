/*
 * Turns each attack-animation event from the router into a BattleHitPostProcess call, passing
 * whether that hit is the last one. With no subscribers, the event goes nowhere.
 */
using Fenratro.FSM.Battle;
using System;

namespace Fenratro.Events
{
    public class BattleHitEventHander : GlobalEventHandler<BattleStateMachine.AnimationAttackEventArgs>
    {
        public event Action<bool> BattleHitPostProcess;

        public BattleHitEventHander(EventRouter router) : base(router) { }

        public override void OnEvent(BattleStateMachine.AnimationAttackEventArgs e)
        {
            BattleHitPostProcess?.Invoke(e.IsLast);
        }
    }
}
