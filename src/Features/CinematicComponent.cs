using Fenratro.Components;

namespace Fenratro.Features
{
    public class CinematicComponent : SchedulerComponent
    {
        public CinematicComponent(UpdaterFrame frame)
        {
        }
    }
}
