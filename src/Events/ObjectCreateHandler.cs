/*
 * Handles ObjectCreateEventArgs by loading the named prefab through the resource provider,
 * instantiating it, and setting it at the event's local position. If the prefab is missing, an
 * error is logged and no object is made.
 */
using Fenratro.Resource;
using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.Events
{
    /// <summary>
    /// Places the prefab that the event names, under its parent when it has one.
    /// </summary>
    public class ObjectCreateHandler : GlobalEventHandler<ObjectCreateEventArgs>
    {
        IResourceProvider resource;

        public ObjectCreateHandler(EventRouter router, IResourceProvider resource) : base(router)
        {
            this.resource = resource;
        }

        public override void OnEvent(ObjectCreateEventArgs e)
        {
            var prefab = resource.Load<GameObject>(e.PrefabPath);
            if (prefab == null)
            {
                Logger.LogError($"[{nameof(ObjectCreateHandler)}] 找不到物件，路徑 = {e.PrefabPath}");
                return;
            }

            GameObject go = prefab.Instantiate();
            // Passing false to SetParent keeps local values, so Position is relative to the
            // parent. With no parent, Position is a world position.
            if (e.Parent != null)
                go.transform.SetParent(e.Parent, false);
            go.transform.localPosition = e.Position;
            // A Duration of zero or less keeps the object in place indefinitely.
            if (e.Duration > 0)
                Object.Destroy(go, e.Duration);
        }
    }
}
