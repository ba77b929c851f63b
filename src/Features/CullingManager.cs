using System.Linq;
using UnityEngine;

namespace Fenratro.Features
{
    /// <summary>
    /// While enabled, shows each NPC and event-cube model that has a CullingComponent when it is
    /// within the component's distance of the reference transform, and hides it otherwise.
    /// </summary>
    public class CullingManager : ICullingManager
    {
        private bool enabled;

        public Transform ReferenceTransform { get; set; }
        public Camera CullingCamera { get; set; }

        public bool Enabled
        {
            get => enabled;
            set
            {
                enabled = value;
                if (enabled)
                {
                    Game.Updater.Frame.Add(Cull);
                    Cull(0);
                }
                else
                {
                    Game.Updater.Frame.Remove(Cull);
                }
            }
        }

        private void Cull(float deltaTime)
        {
            if (ReferenceTransform == null)
                return;

            var entities = Game.EntityManager.GetEntities(EntityType.NPC).Concat(Game.EntityManager.GetEntities(EntityType.EVENTCUBE));
            foreach (var entity in entities)
            {
                var culling = entity.GetComponent<CullingComponent>();
                var model = entity.GetComponent<ObjectComponent>()?.Model;
                if (culling == null || model == null)
                    continue;

                model.SetActive(Vector3.Distance(model.transform.position, ReferenceTransform.position) <= culling.Distance);
            }
        }

        /// <summary>
        /// Gizmos are drawn by the editor only; the stand-in has none to draw.
        /// </summary>
        public void Draw()
        {
        }
    }
}
