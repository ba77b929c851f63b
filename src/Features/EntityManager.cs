/*
 * Keeps one Artemis world for the player, NPCs and event cubes, plus a table of entity types. The
 * player is the one entity without a table entry, which sets it apart from any NPC sharing its
 * tag. Creating an entity tags it with its id right away, while the world creator later builds its
 * model and adds the components from queued create info. Deletes go through DeleteEntity so the
 * table and the world stay in step.
 */
using System.Collections.Generic;
using System.Linq;
using Artemis;
using Fenratro.Creator;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.Features
{
    /// <summary>
    /// Keeps the player, NPC and event-cube entities in one Artemis world; each entity's tag is its
    /// id. Creating an entity queues its model with the world creator, which adds the components.
    /// </summary>
    public class EntityManager : IEntityManager
    {
        /// <summary>
        /// The placeholder takes the cube's PrefabName.
        /// </summary>
        private const string EventCubePrefabPath = "Prefabs/EventCube/{0}.prefab";

        /// <summary>
        /// Only entities made by CreateEntity get an entry; the player has none.
        /// </summary>
        private readonly Dictionary<Entity, EntityType> types = new Dictionary<Entity, EntityType>();

        private readonly EntityWorld world = new EntityWorld();

        public Entity GetPlayerEntity()
        {
            // A tag match alone could return an NPC made with the player's id, so the player is
            // the tagged entity missing from the type table.
            return world.Entities.FirstOrDefault(e => e.Tag == GameConfig.Player && !types.ContainsKey(e));
        }

        public Entity CreatePlayerEntity(Vector3 position, Vector3 forward)
        {
            CharacterExteriorData exterior = Game.GameData.Exterior[GameConfig.Player];
            Entity entity = world.CreateEntity();
            entity.Tag = GameConfig.Player;
            string path = ModelPath(exterior);
            GameObject prefab = Game.Resource.Load<GameObject>(path);
            // The player's model comes from a pool of its own, which PlayerCreateInfo expects.
            if (prefab != null)
                Game.WorldPool.InitPool(prefab.name, prefab, 1, PoolInflationType.INCREMENT);
            Game.WorldCreator.AddCreator(new PlayerCreateInfo(path, entity, position, forward, exterior));
            return entity;
        }

        /// <summary>
        /// NPC takes (Npc, behaviour id), EVENTCUBE takes (EventCube).
        /// </summary>
        public Entity CreateEntity(EntityType type, string id, params object[] args)
        {
            Entity entity = world.CreateEntity();
            entity.Tag = id;
            // The type is recorded before the switch, so a type with no case still gives a tagged,
            // typed entity with nothing queued.
            types[entity] = type;
            switch (type)
            {
                case EntityType.NPC:
                    // args are cast unchecked; a wrong count or type throws after the entity is
                    // already in the world and in the table.
                    Npc npc = (Npc)args[0];
                    CharacterExteriorData exterior = Game.GameData.Exterior[npc.CharacterInfoId];
                    Game.WorldCreator.AddCreator(new NpcCreateInfo(ModelPath(exterior), entity, exterior, npc, (string)args[1]));
                    break;
                case EntityType.EVENTCUBE:
                    EventCube cube = (EventCube)args[0];
                    Game.WorldCreator.AddCreator(new EventCubeCreateInfo(string.Format(EventCubePrefabPath, cube.PrefabName), entity, cube));
                    break;
            }
            return entity;
        }

        public IEnumerable<Entity> GetEntities(EntityType type)
        {
            // ToList copies the keys, so DeleteEntities can remove entries while walking the
            // result.
            return types.Where(t => t.Value == type).Select(t => t.Key).ToList();
        }

        public void DeleteEntity(Entity entity)
        {
            // Deleting only from the world would leave a type entry that GetEntities still
            // returns.
            types.Remove(entity);
            world.DeleteEntity(entity);
        }

        public void DeleteEntities(EntityType type)
        {
            foreach (Entity entity in GetEntities(type))
                DeleteEntity(entity);
        }

        public T GetComponent<T>(string entityId)
        {
            // The player's id skips typed entities; any other id takes the first entity with that
            // tag, typed or not, and an unknown id gives default.
            Entity entity = entityId == GameConfig.Player ? GetPlayerEntity() : world.Entities.FirstOrDefault(e => e.Tag == entityId);
            return entity == null ? default : entity.GetComponent<T>();
        }

        /// <summary>
        /// The exterior's model, else the default model.
        /// </summary>
        private static string ModelPath(CharacterExteriorData exterior)
        {
            // If no model loads from the exterior's path, the default model path is used instead.
            string path = string.Format(GameConfig.ModelPath, exterior.Gender, exterior.Size.ToString().ToLower(), exterior.Model);
            return Game.Resource.Load<GameObject>(path) == null ? GameConfig.DefaultModelPath : path;
        }
    }
}
