/*
 * Handles weapon-unfolding events. It takes the ActorController on the event's source object and
 * passes the requested open or closed state to each WeaponAnimController that actor exposes.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Fenratro;
using Fenratro.Resource;
using Fenratro.Utility;
using Fenratro.Animation;
using Fenratro.Data;
using Fenratro.Actor;

namespace Fenratro.Events
{
    public class UnfoldingWeaponEventHandler : GlobalEventHandler<UnfoldingWeaponEventArgs>
    {
        const float MaxDuration = 30;
        IResourceProvider resource;

        public event Action<EffectEventArgs> EffectPostProcess;

        public UnfoldingWeaponEventHandler(EventRouter router, IResourceProvider resource, ICoroutineRunner runner)
           : base(router)
        {
            this.resource = resource;
        }

        public override void OnEvent(UnfoldingWeaponEventArgs e)
        {

            // Source must carry an ActorController, since the actor is dereferenced on the next
            // line.
            ActorController actor =  e.Source.GetComponent<ActorController>();

            WeaponAnimController[]wpanimControllers  = actor.WeaponAnimController;
            // A null array means the actor has no weapon controllers, and the event then has no
            // effect.
            if (wpanimControllers != null)
            {

                for (int i = 0; i < wpanimControllers.Length; i++)
                {
                    wpanimControllers[i].UnfoldingWeapons(e.IsOpen);

                }
            }
        }
    }
}
