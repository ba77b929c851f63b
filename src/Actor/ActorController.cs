using System;
using Fenratro.Resource;
using UnityEngine;

namespace Fenratro.Actor
{
    public class ActorController : MonoBehaviour
    {
        /// <summary>
        /// The provider that actors load their animation event tracks through.
        /// </summary>
        protected static IResourceProvider Resource { get; private set; }

        public static void Initial(IResourceProvider resource)
        {
            Resource = resource;
        }
        public static EventTrack GetEventTrackByName(string name)
        { throw new NotImplementedException(); }
        public WeaponAnimController[] WeaponAnimController { get; set; }
        public bool Move { get; set; }
        public void StopCustom()
        { throw new NotImplementedException(); }
    }
}
