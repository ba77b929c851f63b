using Fenratro.Components;

namespace Fenratro.Features
{
    /// <summary>
    /// An NPC's daily schedule (Config/Schedule/&lt;id&gt;.json), started when free play sorts out
    /// the NPCs.
    /// </summary>
    public class NpcSchedulerComponent : SchedulerComponent
    {
        public NpcSchedulerComponent(UpdaterFrame frame) : base(frame)
        {
        }
    }
}
