using Fenratro.Data;

namespace Fenratro.Actor
{
    public class MainActorController : ActorController
    {
        /// <summary>
        /// The set of clips the player's model uses, such as "00".
        /// </summary>
        public string AnimationSet { get; private set; }

        public void OverrideDefault(CharacterExteriorData exterior, string arg)
        {
            SetExterior(exterior);
            AnimationSet = arg;
            StopCustom();
        }
    }
}
