/*
 * Defines a load-game event with no data, plus a handler type that registers itself for that event
 * with the router passed to its constructor.
 */
using System;

namespace Fenratro.Events
{
    public class LoadGameEventArgs : EventArgs
    {
        public LoadGameEventArgs()
        {
        }
    }

    public class LoadGameEventHandler : GlobalEventHandler<LoadGameEventArgs>
    {
        public LoadGameEventHandler(EventRouter router) : base(router)
        {
        }

        public override void OnEvent(LoadGameEventArgs e)
        {
        }
    }
}
