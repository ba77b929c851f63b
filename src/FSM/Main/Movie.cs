/*
 * Plays a full-screen video as a main state. MovieEventArgs in fsm.eventArgs is required. The
 * theater UI is opened once and reused, and FINISHED is sent when playback ends.
 */
using Fenratro.Data;
using Fenratro.UI;
using UnityEngine;

namespace Fenratro.FSM.Main
{
    public class Movie : MainState
    {
        UITheater movie;

        protected override void OnEnable()
        {
            MovieEventArgs e = fsm.eventArgs as MovieEventArgs;
            
            if (movie == null)
            {
                movie = UI.Open<UITheater>();
            }
            else
            {
                movie.Show();
            }
            movie.PlayVideo(e.MovieID , () => OnFinish());

            Game.MusicPlayer.ChangeMusic("In_mood_01.wav",0,1);
            //播放前標題處理
            if (e.UITitle != null)
                e.UITitle.Close();
        }

        protected override void OnDisable()
        {
            if (movie == null)
                return;
            // The theater is only hidden, not closed, so the next entry can call Show on it.
            movie.Hide();
        }

        private void OnFinish()
        {
            SendEvent("FINISHED");
        }
    }
}
