using Fenratro.Features;

namespace Fenratro.FSM.Main
{
    public class InNurturance : MainState
    {
        public static SchedulerComponent cinematic;
    }
}
