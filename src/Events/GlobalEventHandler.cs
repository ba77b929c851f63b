/*
 * Base for handlers of one args type. Construction registers the handler with the router, and the
 * finalizer unregisters it. The untyped OnEvent uses as to cast to T, so an argument of another
 * type reaches the typed virtual overload as null.
 */
using System;
using Artemis;
using UnityEngine;

namespace Fenratro.Events
{
    public class GlobalEventHandler<T> : IEventListener<T>, IEventListener where T : EventArgs
    {
        protected EventRouter router;

        public GlobalEventHandler(EventRouter router)
        {
            this.router = router;
            this.router.AddListener(this);
        }

        ~GlobalEventHandler()
        {
            router.RemoveListener(this);
        }

        public void OnEvent(EventArgs e)
        {
            OnEvent(e as T);
        }

        public virtual void OnEvent(T e)
        {
        }
    }
}
