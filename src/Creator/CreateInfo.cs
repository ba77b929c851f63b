/*
 * Builds the player character asynchronously. StartCreate runs a subclass's CreateModel and sets
 * isDone when it finishes or throws, so callers poll isDone instead of awaiting. PlayerCreateInfo
 * takes either a ready prefab or a resource path and loads whatever is missing. It finds or
 * creates a PlayerStateMachine, takes a model from the world pool, and sets up the model's tag,
 * layer, physics and controller. It then registers object, transform, controller, state machine
 * and avatar components on the owner entity, and points the culler's reference transform at the
 * model.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using Artemis;
using Fenratro.Data;
using Fenratro.Utility;
using Fenratro.Features;
using Fenratro.Actor;
using Fenratro.FSM.Player;

namespace Fenratro.Creator
{
    /// <summary>
    /// StartCreate awaits CreateModel, so the try catches what it throws after an await too.
    /// Completion is signalled through isDone, also when CreateModel returns early.
    /// </summary>
    public abstract class CreateInfo
    {
        /// <summary>
        /// Callers get control back at the first await inside CreateModel, so they must poll
        /// isDone. Resetting it first lets the same instance be started again.
        /// </summary>
        public async void StartCreate()
        {
            isDone = false;
            try
            {
                await CreateModel();
                isDone = true;
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                isDone = true;
            }
        }
        
        public abstract Task CreateModel();

        /// <summary>
        /// Public field read by whoever waits for creation. It stays false from StartCreate until
        /// the awaited task completes or faults.
        /// </summary>
        public bool isDone = false;
    }

    /// <summary>
    /// 玩家資訊
    /// </summary>
    public class PlayerCreateInfo : CreateInfo
    {
        /// <summary>
        /// Set only by the path constructor. A null or empty path means the prefab field must be
        /// supplied instead.
        /// </summary>
        string prefabPath;
        /// <summary>
        /// May be null: every registration on it uses ?., so the model is still built and
        /// configured without an entity.
        /// </summary>
        Entity owner;
        Vector3 position;
        Vector3 forward;
        /// <summary>
        /// Set by the prefab constructor, or filled from prefabPath inside CreateModel. Its name is
        /// also the pool key and the base of the model's name.
        /// </summary>
        GameObject prefab;
        /// <summary>
        /// Passed to the controller override and supplies the Id the avatar applies. CreateModel
        /// dereferences it, so it must not be null.
        /// </summary>
        CharacterExteriorData exterior;

        public PlayerCreateInfo(GameObject prefab, Entity owner, Vector3 position, Vector3 forward,
            CharacterExteriorData exterior)
        {
            this.owner = owner;
            this.prefab = prefab;
            this.forward = forward;
            this.position = position;
            this.exterior = exterior;
        }

        public PlayerCreateInfo(string prefabPath, Entity owner, Vector3 position, Vector3 forward, CharacterExteriorData exterior)
        {
            this.prefabPath = prefabPath;
            this.owner = owner;
            this.forward = forward;
            this.position = position;
            this.exterior = exterior;
        }

        /// <summary>
        /// A given prefab takes precedence over the path. An early return ends the step without
        /// a player; StartCreate still sets isDone.
        /// </summary>
        public override async Task CreateModel()
        {
            // Loads only when no prefab was given, so the prefab constructor never touches the
            // resource system here.
            if (!prefabPath.IsNullOrEmpty() && prefab == null)
            {
                prefab = await Game.Resource.LoadAsync<GameObject>(prefabPath);
            }
            
            if (prefab == null)
            {
                Logger.LogError("生成玩家: 好慘, 連defaultModel的prefab都找不到, 請檢察defaultModel路徑");
                return;
            }

            // Reuses a state machine already in the scene. Only when none is found is one
            // instantiated from resources, so this call creates at most one.
            var fsm = MonoBehaviour.FindObjectOfType<PlayerStateMachine>();
            if (fsm == null)
            {
                string fsmPath = "FSM/PlayerStateMachine";
                var fsmPrefab = await Game.Resource.LoadAsync<GameObject>(fsmPath);
                if (fsmPrefab == null)
                {
                    Logger.LogError(string.Format("找不到PlayerStateMachine, 路徑: {0}", fsmPath));
                    return;
                }
                else
                {
                    fsm = fsmPrefab.Instantiate().GetComponent<PlayerStateMachine>();
                }
            }

            // The prefab name is the pool key, so models from prefabs with the same name share a
            // pool.
            var model = Game.WorldPool.GetObjectFromPool(prefab.name, prefab);
            model.tag = "Player";
            int layer = LayerMask.NameToLayer("Player");
            model.layer = layer;
            // The callback gives each visited child the Player layer too, so the whole hierarchy,
            // not just the root, sits on that layer.
            model.transform.Traversal((child) =>
            {
                child.gameObject.layer = layer;
            });

            // Example: a prefab named Hero becomes "Hero_" followed by the GameConfig.Player
            // value.
            model.name = string.Format("{0}_{1}", prefab.name, GameConfig.Player);

            model.OnTerrain(position);//把模型放到正确的位置
            model.transform.forward = forward;
            // Scale is forced to one whatever state the pooled object arrives in.
            model.transform.localScale = Vector3.one;

            var rigidbody = model.AddComponentIfNotExist<Rigidbody>();

            // Rotation is frozen so collisions cannot tip the capsule. Orientation is still set
            // directly through transform.forward above.
            rigidbody.constraints = RigidbodyConstraints.FreezeRotation;


            var collider = model.AddComponentIfNotExist<CapsuleCollider>();

            // The capsule's bottom sits at center.y minus half the height: 0.925 − 0.95 = −0.025,
            // just under the model's origin.
            collider.center = new Vector3(0, 0.925f, 0);
            collider.height = 1.9f;
            collider.radius = 0.35f;

            var controller = model.AddComponentIfNotExist<MainActorController>(true);
            controller.OverrideDefault(exterior, "00");

            var objectComponent = new ObjectComponent(model);
            // Takes the position and forward after placement, so the entity's transform matches
            // where the model was put.
            var trans = new TransformComponent(model.transform.position, model.transform.forward);
            owner?.AddComponent<ObjectComponent>(objectComponent);
            owner?.AddComponent<TransformComponent>(trans);
            owner?.AddComponent<MainActorController>(controller);
            owner?.AddComponent<PlayerStateMachine>(fsm);

            var avatar = new Features.Wearing.AvatarComponent(model);
            avatar.Apply(exterior.Id, GameConfig.Player);

            owner?.AddComponent(avatar);

            // Injection runs on the state machine whether it was found in the scene or newly
            // instantiated.
            Game.Kernel.Inject(fsm);

            Game.Culler.ReferenceTransform = model.transform;

            isDone = true;
        }
    }
}
