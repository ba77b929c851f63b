using Fenratro.Actor;

namespace Fenratro.Animation
{
    /// <summary>
    /// One event of an animation's event track, fired when the clip reaches time (seconds).
    /// </summary>
    public abstract class EventNode
    {
        public float time;

        public abstract void Fire(ActorController actor);
    }
}
