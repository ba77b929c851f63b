using System.Collections.Generic;

namespace Fenratro.Actor
{
    public class EventTrack
    {
        public List<object> EventList { get; set; }
    }
}
