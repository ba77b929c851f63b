using System;

namespace Fenratro.Data
{
    public class EventCubeManager
    {
        public EventCubeData this[string id]
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
    }
}
