using System;
using Fenratro.Data;

namespace Fenratro.Actor
{
    public class NPCActorController : ActorController
    {
        public void OverrideDefault(CharacterExteriorData exterior)
        { throw new NotImplementedException(); }
        public void OverrideStand(string animation)
        { throw new NotImplementedException(); }
    }
}
