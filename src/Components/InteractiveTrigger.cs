using Fenratro.Features;
using UnityEngine;

namespace Fenratro.Components
{
    /// <summary>
    /// Sits on an NPC or event-cube model and holds its entity's interaction.
    /// </summary>
    public class InteractiveTrigger : MonoBehaviour
    {
        public InteractiveComponent Component { get; private set; }

        public void RegisteredEvent(InteractiveComponent component)
        {
            Component = component;
        }
    }
}
