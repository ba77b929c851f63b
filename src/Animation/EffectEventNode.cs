using Fenratro.Actor;
using Fenratro.Events;

namespace Fenratro.Animation
{
    /// <summary>
    /// Spawns an effect on the actor's attach point through the event router.
    /// </summary>
    public class EffectEventNode : EventNode
    {
        public string prefabName;
        public AnimalAttachPoint attachPoint;
        public float duration = 1;

        public override void Fire(ActorController actor)
        {
            Game.Event.Send(new EffectEventArgs
            {
                PrefabPath = prefabName,
                Source = actor.gameObject,
                ParentAttachPoint = attachPoint,
                Duration = duration,
            });
        }
    }
}
