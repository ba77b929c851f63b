using Fenratro.Actor;
using Fenratro.Events;
using UnityEngine;

namespace Fenratro.Animation
{
    /// <summary>
    /// Spawns an effect on the actor (or on its targets) through the event router.
    /// </summary>
    public class EffectEventNode : EventNode
    {
        public string prefabName;
        public string parentPath;
        public AnimalAttachPoint attachPoint;
        public bool isOnTarget;
        public bool ignoreParent;
        public bool ignoreParentRotation;
        public float duration = 1;
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale = Vector3.one;

        public override void Fire(ActorController actor)
        {
            Game.Event.Send(new EffectEventArgs
            {
                PrefabPath = prefabName,
                Source = actor.gameObject,
                IsOnTarget = isOnTarget,
                IgnoreParent = ignoreParent,
                IgnoreParentRotation = ignoreParentRotation,
                ParentPath = parentPath,
                ParentAttachPoint = attachPoint,
                Duration = duration,
                Position = position,
                Rotation = rotation,
                Scale = scale,
            });
        }
    }
}
