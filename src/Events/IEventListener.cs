/*
 * Event listeners in two forms: one untyped, and one typed by its EventArgs kind.
 */
using System;

namespace Fenratro.Events
{
    public interface IEventListener
    {
        void OnEvent(EventArgs e);
    }

    public interface IEventListener<T> where T : EventArgs
    {
        void OnEvent(T e);
    }
}
