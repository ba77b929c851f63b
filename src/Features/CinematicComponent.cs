using Fenratro.Components;

namespace Fenratro.Features
{
    /// <summary>
    /// The schedule of a cinematic (Config/Cinematic/&lt;id&gt;.json).
    /// </summary>
    public class CinematicComponent : SchedulerComponent
    {
        public CinematicComponent(UpdaterFrame frame) : base(frame)
        {
        }
    }
}
