/*
 * Passes each BattleCatahEventArgs that the router delivers to the BattleCatahPostProcess
 * subscribers, handing every one of them the same args object. With no subscribers, the event is
 * dropped.
 */
using System;

namespace Fenratro.Events
{
    /// <summary>
    /// Forwards catch events unchanged to subscribers.
    /// </summary>
    public class BattleCatahEventHander : GlobalEventHandler<BattleCatahEventArgs>
    {
        public event Action<BattleCatahEventArgs> BattleCatahPostProcess;

        public BattleCatahEventHander(EventRouter router) : base(router) { }

        public override void OnEvent(BattleCatahEventArgs e)
        {
            BattleCatahPostProcess?.Invoke(e);
        }
    }
}
