/*
 * Relays each battle-move event from the router, unchanged, to BattleMovePostProcess subscribers.
 * With none subscribed, nothing happens.
 */
using Fenratro.FSM.Battle;
using System;

namespace Fenratro.Events
{
    public class BattleMoveEventHander : GlobalEventHandler<BattlMoveEventArgs>
    {
        public event Action<BattlMoveEventArgs> BattleMovePostProcess;

        public BattleMoveEventHander(EventRouter router) : base(router) { }

        public override void OnEvent(BattlMoveEventArgs e)
        {
            BattleMovePostProcess?.Invoke(e);
        }
    }
}
