/*
 * Entity access used by the rest of the game: create the player or a typed entity, list and delete
 * by type, and read a component by entity id. The player is found apart from typed entities.
 */
using System.Collections.Generic;
using Artemis;
using UnityEngine;

namespace Fenratro.Features
{
    public interface IEntityManager
    {
        Entity GetPlayerEntity();
        Entity CreatePlayerEntity(Vector3 position, Vector3 forward);
        /// <summary>
        /// What args must hold depends on type, as EntityManager documents.
        /// </summary>
        Entity CreateEntity(EntityType type, string id, params object[] args);
        IEnumerable<Entity> GetEntities(EntityType type);
        void DeleteEntity(Entity entity);
        void DeleteEntities(EntityType type);
        T GetComponent<T>(string entityId);
    }
}
