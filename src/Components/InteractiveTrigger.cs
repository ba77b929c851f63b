using System.Linq;
using Fenratro.Features;
using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.Components
{
    /// <summary>
    /// Sits on an NPC or event-cube model and runs its entity's interaction when the player acts
    /// on it.
    /// </summary>
    public class InteractiveTrigger : MonoBehaviour
    {
        public InteractiveComponent Component { get; private set; }

        public void RegisteredEvent(InteractiveComponent component)
        {
            Component = component;
        }

        public bool Interact()
        {
            if (Component == null)
                return false;
            var owner = Game.EntityManager.GetEntities(EntityType.NPC)
                .Concat(Game.EntityManager.GetEntities(EntityType.EVENTCUBE))
                .FirstOrDefault(e => e.GetComponents<InteractiveComponent>().Contains(Component));
            return Component.Interact(owner);
        }
    }
}
