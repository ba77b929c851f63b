/*
 * Passes every sound event from the router straight to Game.MusicPlayer.PlaySound as the whole
 * args object.
 */
using UnityEngine;
using Fenratro.Utility;

namespace Fenratro.Events
{
    public class SoundEventHandler : GlobalEventHandler<SoundEventArgs>
    {
        Resource.IResourceProvider resource;
        
        public SoundEventHandler(EventRouter router, Resource.IResourceProvider resource) : base(router)
        {
            this.resource = resource;
        }

        public override void OnEvent(SoundEventArgs e)
        {
            Game.MusicPlayer.PlaySound(e);
        }
    }
}
