/*
 * Main-machine state for the title screen. Entering opens and shows UITitle and hooks its finish
 * callback. When that fires, FINISHED is sent with a language-specific title movie name and the
 * open title UI; leaving unhooks the callback and closes the UI.
 */
using Fenratro.FSM.Battle;
using Fenratro.UI;
using Fenratro.Utility;
using System;
using UnityEngine;

namespace Fenratro.FSM.Main
{
    public class MovieEventArgs : EventArgs
    {
        public string MovieID { get; set; }

        public UITitle UITitle { get; set; }
        
    }
    public class Title : MainState
    {
        private const string title_movie = "Title_{0}.mp4";
        private UITitle title;

        protected override void OnEnable()
        {
            title = UI.Open<UITitle>();
            if (title == null) return;
            title.OnFinish = OnFinish;
            title.Show();
        }

        protected override void OnDisable()
        {
            if (title == null) return;
            title.OnFinish = null;
            title.Close();
        }

        private void OnFinish()
        {
            string MovieID = string.Format(title_movie, GameConfig.Language);
            MovieEventArgs args = new MovieEventArgs() { MovieID = MovieID, UITitle = title };
            SendEvent("FINISHED", args);
        }
    }
}
