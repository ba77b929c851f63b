/*
 * Builds an NPC in the world as one queued creation step. It resolves the model prefab and loads
 * the shared NPC state-machine prefab once, then takes pooled instances of both. It places and
 * configures the model from the behaviour data found by behaviourId, adds physics, a collider, an
 * actor controller and avatar setup, and attaches these and further components to the owner
 * entity. An NPC with a scheduler id gets a scheduler component; otherwise its behaviour's idle
 * animation, if any, overrides standing. The model is left inactive and isDone is set.
 */
using Artemis;
using Fenratro.Actor;
using Fenratro.Data;
using Fenratro.FSM.NPC;
using Fenratro.Utility;
using Fenratro.Components;
using Fenratro.Features;
using Fenratro.Features.Wearing;
using System.Threading.Tasks;
using UnityEngine;

namespace Fenratro.Creator
{
    public class NpcCreateInfo : CreateInfo
    {
        /// <summary>
        /// Being static, this prefab is shared by every NpcCreateInfo and is loaded only by the
        /// first creation that finds it null.
        /// </summary>
        private static GameObject fsmPrefab;
        private string prefabPath;

        private Entity owner;
        private GameObject prefab;
        private Npc npc;
        private string behaviourId;
        private CharacterExteriorData exterior;

        public NpcCreateInfo(GameObject prefab,
            Entity owner, CharacterExteriorData exterior, Npc npc, string behaviourId)
        {
            this.prefab = prefab;
            this.owner = owner;
            this.npc = npc;
            this.behaviourId = behaviourId;
            this.exterior = exterior;
        }

        public NpcCreateInfo(string prefabPath,
            Entity owner, CharacterExteriorData exterior, Npc npc, string behaviourId)
        {
            this.prefabPath = prefabPath;
            this.owner = owner;
            this.npc = npc;
            this.behaviourId = behaviourId;
            this.exterior = exterior;
        }

        public override async Task CreateModel()
        {
            if (!prefabPath.IsNullOrEmpty() && prefab == null)
            {
                prefab = await Game.Resource.LoadAsync<GameObject>(prefabPath);
            }

            if (prefab == null)
            {
                // Returning here leaves isDone false, as does the failed state-machine load below.
                Logger.Log($"生成NPC: {npc.Id}, 好慘, 連defaultModel的prefab都找不到, 請檢察defaultModel路徑", Logger.LogLevel.ERROR);
                return;
            }

            if (fsmPrefab == null)
            {
                string fsmPath = "FSM/NPCStateMachine";
                fsmPrefab = await Game.Resource.LoadAsync<GameObject>(fsmPath);
                if (fsmPrefab == null)
                {
                    Logger.Log($"找不到NPCStateMachine, 路徑: {fsmPath}", Logger.LogLevel.ERROR);
                    return;
                }
            }

            // State machines come from one pool with a fixed name, and each instance is labelled
            // with the NPC id.
            GameObject fsmObject = Game.WorldPool.GetObjectFromPool("NPCStateMachine", fsmPrefab, true, 1);
            fsmObject.name += $"_{npc.Id}";
            CharacterBehaviourData behaviour = Game.GameData.Behaviour[behaviourId];
            GameObject model = Game.WorldPool.GetObjectFromPool(prefab.name, prefab, true, 1);
            model.tag = "Npc";
            int layer = LayerMask.NameToLayer("Npc");
            model.layer = layer;
            model.transform.Traversal(child => child.gameObject.layer = layer);
            model.name = $"{prefab.name}_{npc.Id}";
            // The model is snapped onto the terrain at the behaviour's position and turned to face
            // the behaviour's forward.
            model.OnTerrain(behaviour.Position);
            model.transform.forward = behaviour.Forward;

            // 加
            Rigidbody rigidbody = model.AddComponentIfNotExist<Rigidbody>();
            rigidbody.mass = 50f;
            // FreezeRotation stops physics from rotating the model, and the mass is fixed at 50.
            rigidbody.constraints = RigidbodyConstraints.FreezeRotation;

            CapsuleCollider collider = model.AddComponentIfNotExist<CapsuleCollider>();
            // With a centre of 0.925 and a height of 1.9, the capsule runs from 0.925 - 0.95 =
            // -0.025 to 0.925 + 0.95 = 1.875 above the model's origin, with a radius of 0.25.
            collider.center = new Vector3(0, 0.925f, 0);
            collider.height = 1.9f;
            collider.radius = 0.25f;
            // Each NPC decides whether its capsule is a solid collider or a trigger.
            collider.isTrigger = npc.IsTrigger;

            NPCActorController actorController = model.AddComponentIfNotExist<NPCActorController>();
            // The exterior data overrides the controller's defaults before the avatar component
            // below applies the exterior id.
            actorController.OverrideDefault(exterior);

            // 設定component
            NpcComponent objectComponent = new NpcComponent(model, npc, behaviour);
            TransformComponent transformComponent = new TransformComponent(model.transform.position, model.transform.forward);
            // The state machine component comes from the pooled state-machine object, not the
            // model, and is added to the owner with the other components.
            NPCStateMachine fsm = fsmObject.GetComponent<NPCStateMachine>();
            owner?.AddComponent(actorController);
            owner?.AddComponent(transformComponent);
            owner?.AddComponent(objectComponent);
            owner?.AddComponent(fsm);

            AvatarComponent avatarComponent = new AvatarComponent(model);
            avatarComponent.Apply(exterior.Id, npc.CharacterInfoId);
            owner?.AddComponent(avatarComponent);

            InteractiveComponent interactiveComponent = new InteractiveComponent(behaviour.InteractiveEvent);
            owner?.AddComponent(interactiveComponent);
            InteractiveTrigger trigger = model.AddComponentIfNotExist<InteractiveTrigger>();
            // Registering the interactive component with the model's trigger connects the model to
            // the behaviour's interactive event.
            trigger.RegisteredEvent(interactiveComponent);

            CullingComponent cullingComponent = new CullingComponent();
            owner?.AddComponent(cullingComponent);

            if (!string.IsNullOrEmpty(behaviour.SchedulerId))
            {
                // The scheduler file name comes from filling GameConfig.SchedulerPath with the
                // scheduler id. The component is added to the owner before it is given that file.
                string scheduleFilename = string.Format(GameConfig.SchedulerPath, behaviour.SchedulerId); ;
                NpcSchedulerComponent schedulerComponent = new NpcSchedulerComponent(Game.Updater.Frame);
                owner?.AddComponent(schedulerComponent);
                schedulerComponent.SetScheduler(scheduleFilename);
            }
            else
            {
                // 啟用裝置待機動畫
                if (behaviour?.Animation != null)
                {
                    actorController.OverrideStand(behaviour.Animation);
                }
            }

            // The model is deactivated after setup, and isDone then marks the step as finished for
            // a polling creator.
            model.gameObject.SetActive(false);
            this.isDone = true;

        }

        public override string ToString()
        {
            return npc.Id;
        }
    }
}
