/*
 * Spawns visual effects for effect events. The prefab is loaded through a formatted path, then
 * instantiated at the source, at each target, or as a projectile travelling between source and
 * target. CreateEffect places and optionally parents each instance, adds helpers that stop
 * particles and fade lights shortly before the end, and schedules destruction after a duration
 * clamped to 0–30 seconds. The nested MonoBehaviours do the per-frame work: MoveTo carries an
 * emitter along its path, IgnoreParentRotation pins world rotation, and CloseParticle and
 * ClosePointLight wind the effect down.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Fenratro;
using Fenratro.Resource;
using Fenratro.Utility;
using Fenratro.Animation;
using Fenratro.Data;

namespace Fenratro.Events
{
    using Data;

    public class EffectEventHandler : GlobalEventHandler<EffectEventArgs>
    {
        /// <summary>
        /// Upper bound, in seconds, on an effect instance's lifetime, applied by CreateEffect.
        /// </summary>
        const float MaxDuration = 30;
        IResourceProvider resource;

        public event Action<EffectEventArgs> EffectPostProcess;

        public EffectEventHandler(EventRouter router, IResourceProvider resource, ICoroutineRunner runner) 
            : base(router)
        {
            this.resource = resource;
        }

        public override void OnEvent(EffectEventArgs e)
        {
            // e.PrefabPath is a name inserted into GameConfig.EffectPrefabPathFormat, not a
            // complete path.
            string path = string.Format(GameConfig.EffectPrefabPathFormat, e.PrefabPath); 
            var prefab = resource.Load<GameObject>(path);
            if (prefab == null)
            {
                Logger.LogError($"[{nameof(EffectEventHandler)}] 找不到特效檔，路徑 = {e.PrefabPath}");
            }
            else
            {
                // Subscribers are notified before any instance exists, and only when the prefab
                // loaded.
                EffectPostProcess?.Invoke(e);

                if (e.IsOnTarget)
                {
                    // A missing target list ends handling after post-processing has already run.
                    if(e.Target == null)
                        return;
                    for (int i = 0; i < e.Target.Count; i++)
                    {
                        if (e.IsEmitter)
                        {
                            // The flag is set on the shared event object, so it stays set for
                            // later targets. Emitters are therefore never parented, and MoveTo
                            // alone drives their world position.
                            e.IgnoreParent = true;

                            Transform from = null;
                            Transform to = null;

                            // Reverse swaps the endpoints: the projectile starts at the target's
                            // attach point and flies back to the source.
                            if (e.IsEmitReverse)
                            {
                                from = GetTransform(e.Target[i], e.AttachPointPath, e.TargetAttachPoint);
                                to = GetTransform(e.Source, e.ParentPath, e.ParentAttachPoint);
                            }
                            else
                            {
                                from = GetTransform(e.Source, e.ParentPath, e.ParentAttachPoint);
                                to = GetTransform(e.Target[i], e.AttachPointPath, e.TargetAttachPoint);
                            }

                            // CreateEffect resolves a transform again from from.gameObject, using
                            // the parent path and parent attach point.
                            var go = CreateEffect(from.gameObject, prefab, e);

                            var move = go.AddComponent<MoveTo>();
                            move.from = from;
                            move.to = to;
                            // MoveTo uses the raw duration, while the instance's lifetime uses the
                            // clamped one.
                            move.duration = e.Duration;
                            move.isEmitForward = e.IsEmitForward;
                        }
                        else
                        {
                            CreateEffect(e.Target[i], prefab, e);
                        }
                    }
                }
                else
                {
                    CreateEffect(e.Source, prefab, e);
                }
            }
        }
        
        /// <summary>
        /// If an AnimalEffectPoint exists anywhere under go, it picks the transform from point and
        /// path is ignored. Otherwise path is looked up under go, falling back to go itself when
        /// nothing is found.
        /// </summary>
        Transform GetTransform(GameObject go, string path, AnimalAttachPoint point)
        {
            Transform trans = null;
            var animalEffectPoint = go.GetComponentInChildren<AnimalEffectPoint>();
            trans = go.transform;
            if (animalEffectPoint != null)
            {
                trans = animalEffectPoint.GetAttachPointTransform(point);
            }
            else
            {
                trans = trans.Find(path) ?? trans;
            }

            return trans;
        }

        GameObject CreateEffect(GameObject parent, GameObject prefab, EffectEventArgs e)
        {
            // Example: a duration of 45 becomes 30, and −1 becomes 0.
            float duration = Mathf.Clamp(e.Duration, 0, MaxDuration);// 避免製造出來的特效持續時間過長

            Transform trans = GetTransform(parent, e.ParentPath, e.ParentAttachPoint);

            // e.Rotation holds Euler angles in degrees. They are applied on top of the attach
            // point's world rotation.
            Quaternion rotation = Quaternion.Euler(e.Rotation);

            // Offset is rotated and scaled by the attach point's rotation and x scale. For example,
            // an unrotated point at (2,0,0) with x scale 2 and offset (0,1,0) gives (2,2,0).
            prefab.transform.position = trans.position + trans.rotation * e.Position * trans.localScale.x;
            prefab.transform.rotation = trans.rotation * rotation;
            prefab.transform.localScale = e.Scale;

            // The instance copies the prefab transform values set just above, so it spawns at the
            // computed pose without a further move.
            GameObject go = prefab.Instantiate();

            if (!e.IgnoreParent)
            {
                // SetParent keeps the world pose by default, so the instance stays where it
                // spawned and follows the parent from then on.
                go.transform.SetParent(trans);

                if (e.IgnoreParentRotation)
                {
                    // Stores the spawn-time world rotation, which LateUpdate reapplies every
                    // frame. The effect moves with its parent but does not turn with it.
                    var ignoreRotation = go.AddComponent<IgnoreParentRotation>();
                    ignoreRotation.rotation = trans.rotation * rotation;
                }
            }

            var particle = go.GetComponentInChildren<ParticleSystem>();
            var light = go.GetComponentInChildren<Light>();
            if (particle)
            {
                // Emission stops 0.2 s before destruction so the remaining particles can finish.
                // With a duration under 0.2 s, the wait is not positive and emission stops almost
                // at once.
                particle.gameObject.AddComponent<CloseParticle>().duration = duration - 0.2f;
            }
            // The 0.2 s lead matches ClosePointLight's 0.2 s fade, so lights reach zero as the
            // object is destroyed.
            if (light) go.AddComponent<ClosePointLight>().duration = duration - 0.2f;
            

            // Destruction uses the clamped duration. For example, with 3 s the particle stop and
            // light fade begin at 2.8 s.
            UnityEngine.Object.Destroy(go, duration);
            return go;
        }

        /// <summary>
        /// Runs in LateUpdate so the stored world rotation wins over whatever the parent imposed
        /// earlier in the frame.
        /// </summary>
        public class IgnoreParentRotation : MonoBehaviour
        {
            public Quaternion rotation;

            void LateUpdate() => transform.rotation = rotation;
        }

        /// <summary>
        /// Carries the object between two transforms over duration seconds, following them if they
        /// move, then removes only itself.
        /// </summary>
        public class MoveTo : MonoBehaviour
        {
            public Transform from;
            public Transform to;
            public bool isEmitForward;
            public float duration;

            float time;

            public void Update()
            {
                // Example: with duration 0.5 and time 0.25, percent is 0.5, halfway between from
                // and to.
                float percent = time / duration;

                if (isEmitForward)
                {
                    // Facing is computed from the position before this frame's move.
                    transform.forward = (to.position - transform.position).normalized;
                }

                // Vector3.Lerp clamps percent to [0,1], so an overshooting last frame still lands
                // exactly on to.
                transform.position = Vector3.Lerp(from.position, to.position, percent);

                time += Time.deltaTime;

                // Only this component is destroyed. The effect object lives on until
                // CreateEffect's scheduled Destroy.
                if (time > duration)
                    Destroy(this);
            }
        }

        /// <summary>
        /// Stops emission on every particle system under its object after duration seconds.
        /// Particles already emitted are left to finish rather than cleared.
        /// </summary>
        public class CloseParticle : MonoBehaviour
        {
            public float duration = 1;
            ParticleSystem[] particle;

            void Awake()
            {
                particle = GetComponentsInChildren<ParticleSystem>();
                // Disabling the component keeps Start from running before the deferred Destroy
                // takes effect.
                if (particle.Length == 0)
                {
                    enabled = false;
                    Destroy(this);
                }
            }

            /// <summary>
            /// Start runs after AddComponent returns, so it sees the duration assigned right after
            /// the component is added.
            /// </summary>
            IEnumerator Start()
            {
                yield return new WaitForSeconds(duration);

                for (int i = 0; i < particle.Length; i++)
                {
                    particle[i].Stop(true, ParticleSystemStopBehavior.StopEmitting);
                }
            }
        }

        /// <summary>
        /// After duration seconds, fades every light under its object to zero intensity over 0.2 s
        /// using DOTween.
        /// </summary>
        public class ClosePointLight : MonoBehaviour
        {
            public float duration = 1;
            Light[] light;

            void Awake()
            {
                light = GetComponentsInChildren<Light>();
                // Same guard as CloseParticle: with no lights, the component disables and removes
                // itself.
                if (light.Length == 0)
                {
                    enabled = false;
                    Destroy(this);
                }
            }

            IEnumerator Start()
            {
                yield return new WaitForSeconds(duration);

                for (int i = 0; i < light.Length; i++)
                {
                    light[i].DOIntensity(0, 0.2f);
                }
            }
        }
    }
}
