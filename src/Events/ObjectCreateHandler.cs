using System;
using Fenratro.FSM.Battle;
using Fenratro.Resource;

namespace Fenratro.Events
{
    public class ObjectCreateHandler : IEventListener
    {
        public ObjectCreateHandler(EventRouter router, IResourceProvider resource)
        {
        }
        public void OnEvent(EventArgs e)
        { throw new NotImplementedException(); }
    }
}
