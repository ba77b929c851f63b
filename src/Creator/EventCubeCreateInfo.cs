/*
 * Builds an event cube's scene object as one queued creation step. The step resolves the prefab,
 * loading it by path when only a path was given, and takes an instance from the world pool. It
 * then places the instance from the stored EventCubeData and adds a box collider. Event cube,
 * transform, interactive and culling components go onto the owner entity. At the end the model is
 * left inactive and isDone is set.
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
    public class EventCubeCreateInfo : CreateInfo
    {
        private string prefabPath;

        private Entity owner;
        private GameObject prefab;
        private EventCube eventCube;

        public EventCubeCreateInfo(GameObject prefab,
            Entity owner, EventCube eventCube)
        {
            this.prefab = prefab;
            this.owner = owner;
            this.eventCube = eventCube;
        }

        public EventCubeCreateInfo(string prefabPath,
            Entity owner, EventCube eventCube)
        {
            this.prefabPath = prefabPath;
            this.owner = owner;
            this.eventCube = eventCube;
        }

        public override async Task CreateModel()
        {
            // The path is loaded only when a path was given and no prefab object was passed in.
            if (!prefabPath.IsNullOrEmpty() && prefab == null)
            {
                prefab = await Game.Resource.LoadAsync<GameObject>(prefabPath);
            }

            if (prefab == null)
            {
                // This early return leaves isDone false. GameWorldCreator.Update would therefore
                // keep waiting on this step, while its Execute loop moves on.
                Logger.Log($"生成EventCube: {eventCube.Id}, 好慘, 連prefab都找不到, 請檢察路徑", Logger.LogLevel.ERROR);
                return;
            }

            // The manager is created on first use, so the indexer below has an object to read
            // position and rotation from.
            if (Game.GameData.EventCube == null)
            {
                Game.GameData.EventCube = new EventCubeManager();
            }

            // The instance comes from the pool named after the prefab. If no such pool exists, a
            // pool of size 1 that grows by INCREMENT is created first.
            GameObject model = prefab == null ? new GameObject() :
                Game.WorldPool.GetObjectFromPool(prefab.name, prefab, true, 1);
            model.tag = "EventCube";
            EventCubeData eventcubedata = Game.GameData.EventCube[eventCube.Id];

            int layer = LayerMask.NameToLayer("EventCube");
            model.layer = layer;
            // The layer is set on every child as well as the root, so the whole model sits on the
            // EventCube layer.
            model.transform.Traversal(child => child.gameObject.layer = layer);

            model.name = $"{prefab.name}_{eventCube.Id}";
            // IsOnTerrain snaps the model onto the terrain at the stored position. Otherwise the
            // position is used directly as the local position.
            if (eventCube.IsOnTerrain)
                model.OnTerrain(eventcubedata.Position);
            else
                model.transform.localPosition = eventcubedata.Position;
            model.transform.localEulerAngles = eventcubedata.Rotation;
            model.transform.localScale = eventCube.Scale;

            // 加
            BoxCollider collider = model.AddComponentIfNotExist<BoxCollider>();
            // Whether the collider is a trigger, and its size, both come from the event cube
            // definition.
            collider.isTrigger = eventCube.IsTrigger;
            collider.size = eventCube.ColliderSize;

            // 設定component
            EventCubeComponent objectComponent = new EventCubeComponent(model, eventCube);
            TransformComponent transformComponent = new TransformComponent(model.transform.position, model.transform.forward);
            owner?.AddComponent(objectComponent);
            owner?.AddComponent(transformComponent);

            InteractiveComponent interactiveComponent = new InteractiveComponent(eventCube.InteractiveEvent);
            owner.AddComponent(interactiveComponent);
            InteractiveTrigger trigger = model.AddComponentIfNotExist<InteractiveTrigger>();
            // Registering the interactive component with the model's trigger links the scene
            // object to the entity's interactive event.
            trigger.RegisteredEvent(interactiveComponent);

            CullingComponent cullingComponent = new CullingComponent();
            owner?.AddComponent(cullingComponent);

            // The model is deactivated after setup, and isDone then tells a polling creator that
            // this step has finished.
            model.gameObject.SetActive(false);
            this.isDone = true;
        }

        public override string ToString()
        {
            return eventCube.Id;
        }
    }
}
