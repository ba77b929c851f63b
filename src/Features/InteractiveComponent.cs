using Artemis;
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

        /// <summary>
        /// Runs the graph with the owner bound as "Entity"; false when there is nothing to run.
        /// </summary>
        public bool Interact(Entity owner)
        {
            if (InteractiveEvent == null)
                return false;
            InteractiveEvent.SetVariable("Entity", owner);
            InteractiveEvent.GetValue();
            return true;
        }
    }
}
