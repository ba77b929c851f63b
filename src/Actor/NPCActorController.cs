using Fenratro.Data;

namespace Fenratro.Actor
{
    public class NPCActorController : ActorController
    {
        public void OverrideDefault(CharacterExteriorData exterior)
        {
            FindWeapons();
            StandAnimation = DefaultStand;
            StopCustom();
        }

        /// <summary>
        /// Replaces the stand clip, for NPCs that idle in a pose of their own.
        /// </summary>
        public void OverrideStand(string animation)
        {
            StandAnimation = animation;
            StopCustom();
        }
    }
}
