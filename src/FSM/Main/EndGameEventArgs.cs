/*
 * Carries the ending ids to show, their music matched by index, and an optional cinematic to play
 * afterwards.
 */
using System;
using System.Collections.Generic;

namespace Fenratro.FSM.Main
{
    public class EndGameEventArgs : EventArgs
    {
        public List<string> Endings { get; set; } = new List<string>();
        public List<string> Musics { get; set; } = new List<string>();

        public string CinematicId = string.Empty;
    }
}
