using Fenratro.Components;

namespace Fenratro.Features
{
    public class NpcSchedulerComponent : SchedulerComponent
    {
        public NpcSchedulerComponent(UpdaterFrame frame)
        {
        }
    }
}
