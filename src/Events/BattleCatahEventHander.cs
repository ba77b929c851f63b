using System;
using Fenratro.FSM.Battle;

namespace Fenratro.Events
{
    public class BattleCatahEventHander : IEventListener
    {
        public BattleCatahEventHander(EventRouter router)
        {
        }
        public void OnEvent(EventArgs e)
        { throw new NotImplementedException(); }
    }
}
