using System;
using System.Collections.Generic;

namespace Fenratro.UI
{
    /// <summary>
    /// Shows the added endings one at a time with their music; NextEnding past the last hides the
    /// screen and calls Finish.
    /// </summary>
    public class UIEnding : UIWindow
    {
        private readonly Queue<(string ending, string music)> endings = new Queue<(string, string)>();

        public Action Finish;

        public void AddEnding(string ending, string music)
        {
            endings.Enqueue((ending, music));
        }

        public void NextEnding()
        {
            if (endings.Count == 0)
            {
                Hide();
                Finish?.Invoke();
                return;
            }
            var (ending, music) = endings.Dequeue();
            Log($"UIEnding shows ending {ending} with {music}, {endings.Count} more");
            Game.MusicPlayer.ChangeMusic(music, 0);
        }
    }
}
