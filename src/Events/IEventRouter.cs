/*
 * Routes typed events: listeners are added or removed for each EventArgs type, and events are
 * sent.
 */
using System;

namespace Fenratro.Events
{
    public interface IEventRouter
    {
        void AddListener<T>(IEventListener<T> listener) where T : EventArgs;
        void RemoveListener<T>(IEventListener<T> listener) where T : EventArgs;
        void Send<T>(T e) where T : EventArgs;
    }
}
