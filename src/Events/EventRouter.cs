/*
 * Routes EventArgs objects to listeners by their exact runtime type. The constructor creates the
 * built-in handlers, and each registers itself through GlobalEventHandler's constructor. The type
 * table holds only weak references, while the listener list keeps strong ones, so those handlers
 * stay alive and registered. Send dispatches at once and prunes collected listeners; the
 * two-argument Send queues events that Update delivers in order.
 */
using System;
using System.Collections.Generic;
using Fenratro;
using Fenratro.Resource;
using UnityEngine;
using Artemis;

namespace Fenratro.Events
{
    public class EventRouter : IEventRouter
    {
        public EffectEventHandler EffectHandler { get; private set; }
        public UnfoldingWeaponEventHandler UnfoldingWeaponEventHandler { get; private set; }
        public BattleHitEventHander BattleHitEventHander { get; private set; }
        public BattleMoveEventHander BattleMoveEventHander { get; private set; }
        public BattleCatahEventHander BattleCatahEventHander { get; private set; }
        public ObjectCreateHandler ObjectHandler { get; private set; }

        /// <summary>
        /// Maps an args type to weak references to its listeners. A key is dropped once its list
        /// empties.
        /// </summary>
        Dictionary<Type, List<WeakReference>> eventListener = new Dictionary<Type, List<WeakReference>>();

        /// <summary>
        /// Scratch list reused across Send calls. Dead references are collected here because
        /// entries cannot be removed while the loop walks the list.
        /// </summary>
        List<WeakReference> willRemove = new List<WeakReference>();

        /// <summary>
        /// Events wait here until Update, which delivers them in the order they were added.
        /// </summary>
        List<EventArgs> bufferedEvents = new List<EventArgs>();

        /// <summary>
        /// Strong references to the built-in handlers. Without them, the weak entries in
        /// eventListener could be collected and those handlers would stop receiving events.
        /// </summary>
        List<IEventListener> listener = new List<IEventListener>();

        public EventRouter(IResourceProvider resource, ICoroutineRunner runner, EntityWorld world)
        {
            // Each handler's base constructor calls AddListener on this router before the handler
            // is added to this list.
            listener.Add(new SoundEventHandler(this, resource));
            listener.Add(new TalkEventHandler(this));
            EffectHandler = new EffectEventHandler(this, resource, runner);
            listener.Add(EffectHandler);
            this.UnfoldingWeaponEventHandler = new UnfoldingWeaponEventHandler(this, resource, runner);
            listener.Add(UnfoldingWeaponEventHandler);
            this.BattleHitEventHander = new BattleHitEventHander(this);
            listener.Add(BattleHitEventHander);
            this.BattleMoveEventHander = new BattleMoveEventHander(this);
            listener.Add(BattleHitEventHander);
            this.BattleCatahEventHander = new BattleCatahEventHander(this);
            listener.Add(BattleCatahEventHander);
            this.ObjectHandler = new ObjectCreateHandler(this, resource);
            listener.Add(ObjectHandler);
        }

        public void AddListener<T>(IEventListener<T> listener) where T : EventArgs
        {
            // The listener is registered once for each closed IEventListener<> its class
            // implements, so one object can receive several args types. Registering the same
            // object twice adds two entries, and it then receives each event twice.
            var interfaces = listener.GetType().GetInterfaces();
            foreach (var face in interfaces)
            {
                if (!face.IsGenericType || face.GetGenericTypeDefinition() != typeof(IEventListener<>))
                    continue;

                var argsType = face.GetGenericArguments()[0];
                // This entry does not keep the listener alive.
                var reference = new WeakReference(listener);
                List<WeakReference> list;

                if (eventListener.ContainsKey(argsType))
                {
                    eventListener[argsType].Add(reference);
                }
                else
                {
                    list = new List<WeakReference>();
                    eventListener.Add(argsType, list);
                    list.Add(reference);
                }
            }
        }

        public void RemoveListener<T>(IEventListener<T> listener) where T : EventArgs
        {
            var interfaces = listener.GetType().GetInterfaces();
            foreach (var face in interfaces)
            {
                if (!face.IsGenericType || face.GetGenericTypeDefinition() != typeof(IEventListener<>))
                    continue;

                var argsType = face.GetGenericArguments()[0];
                List<WeakReference> list;
                if (eventListener.ContainsKey(argsType))
                {
                    list = eventListener[argsType];
                    // Matches by reference. If nothing matches, Find returns null and Remove
                    // changes nothing.
                    var reference = list.Find(item => item.Target == listener);
                    list.Remove(reference);
                    if (list.Count == 0)
                    {
                        eventListener.Remove(argsType);
                    }
                }
                else
                {
                    Logger.LogError(argsType.Name + " 無此型別的事件處理器 !!");
                }
            }
        }

        public void Send<T>(T e) where T : EventArgs
        {
            // Dispatch uses the runtime type, not T, so a subclass of a registered args type
            // reaches no listeners unless it is registered itself.
            var type = e.GetType();
            if (eventListener.ContainsKey(type))
            {
                var list = eventListener[type];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].IsAlive)
                    {
                        // Casts to the non-generic IEventListener; GlobalEventHandler's
                        // OnEvent(EventArgs) then forwards to the typed overload.
                        var listener = list[i].Target as IEventListener;
                        listener.OnEvent(e);
                    }
                    else
                    {
                        willRemove.Add(list[i]);
                    }
                }

                for (int i = 0; i < willRemove.Count; i++)
                {
                    list.Remove(willRemove[i]);
                }

                if (willRemove.Count > 0)
                {
                    willRemove.Clear();
                    if (list.Count == 0)
                    {
                        eventListener.Remove(type);
                    }
                }
            }
            else
            {
                Logger.LogError(type.Name + " 無此型別的事件處理器 !!");
            }
        }

        public void Send<T>(T e, bool buffered) where T : EventArgs
        {
            // Queues the event for the next Update instead of dispatching it now.
            bufferedEvents.Add(e);
        }

        /// <summary>
        /// Flushes the queue front to back. An event buffered by a listener during the flush is
        /// appended and delivered in the same loop, because the loop runs until the list is empty.
        /// </summary>
        public void Update()
        {
            if (bufferedEvents.Count == 0)
                return;

            while (bufferedEvents.Count > 0)
            {
                Send(bufferedEvents[0]);
                bufferedEvents.RemoveAt(0);
            }
            bufferedEvents.Clear();
        }
    }
}
