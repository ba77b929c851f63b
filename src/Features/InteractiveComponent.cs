using Fenratro.Flow;

namespace Fenratro.Features
{
    /// <summary>
    /// The flow graph run when the player interacts with an NPC or an event cube.
    /// </summary>
    public class InteractiveComponent
    {
        public InteractiveComponent(BaseFlowGraph interactiveEvent)
        {
            InteractiveEvent = interactiveEvent;
        }

        public BaseFlowGraph InteractiveEvent { get; }
    }
}
