/*
 * Requests a conversation: the talk id, the speaking entity, a callback for when the view hides,
 * and an OnUIEnd flag that defaults to true.
 */
using System;
using Artemis;

namespace Fenratro.Events
{
    public class TalkEventArgs : EventArgs
    {
        public string TalkId { get; set; }
        public Entity Owner { get; set; }
        public Action OnViewHide { get; set; }
        public bool  OnUIEnd { get; set; } = true;
    }
}
