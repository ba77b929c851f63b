using System;
using Fenratro.Resource;
using UnityEngine;

namespace Fenratro.Actor
{
    public class ActorController : MonoBehaviour
    {
        public static void Initial(IResourceProvider resource)
        { throw new NotImplementedException(); }
        public static EventTrack GetEventTrackByName(string name)
        { throw new NotImplementedException(); }
        public WeaponAnimController[] WeaponAnimController { get; set; }
        public bool Move { get; set; }
        public void StopCustom()
        { throw new NotImplementedException(); }
    }
}
