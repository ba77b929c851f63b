/*
 * Resets the main actor through FindWeapons then StopCustom, keeping its stand clip.
 */
using Fenratro.Data;

namespace Fenratro.Actor
{
    public class MainActorController : ActorController
    {
        public void OverrideDefault(CharacterExteriorData exterior, string arg)
        {
            FindWeapons();
            StopCustom();
        }
    }
}
