using System.Collections.Generic;

namespace Fenratro.Actor
{
    /// <summary>
    /// The events of one animation clip, in time order, and the clip's length in seconds.
    /// </summary>
    public class EventTrack
    {
        public float Length { get; set; }
        public List<object> EventList { get; set; } = new List<object>();
    }
}
