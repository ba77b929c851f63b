using System;
using Fenratro.Data;

namespace Fenratro.UI
{
    /// <summary>
    /// The dialogue window. A line whose condition fails shows its fail line instead; each shown
    /// line runs its behaviour. Next (a click) moves on, and after the last line the window hides.
    /// </summary>
    public class UITalk : UIWindow
    {
        private Action onViewHide;
        private bool onUIEnd;

        public Talk Current { get; private set; }

        public void SetFirstTalk(Talk talk, Action onViewHide, bool onUIEnd)
        {
            this.onViewHide = onViewHide;
            this.onUIEnd = onUIEnd;
            Show();
            ShowTalk(talk);
        }

        public void Next()
        {
            if (Current == null)
                return;
            var next = Current.NextTalk;
            if (next == null || next.Count == 0)
                End();
            else
                ShowTalk(next[0]);
        }

        private void ShowTalk(Talk talk)
        {
            while (talk != null && talk.Condition != null && !talk.Condition.GetValue<bool>())
                talk = talk.FailTalk;
            if (talk == null)
            {
                End();
                return;
            }

            Current = talk;
            Log($"UITalk {talk.TalkerId}: {talk.Message}");
            talk.Behaviour?.GetValue();
        }

        /// <summary>
        /// With onUIEnd the main flow is told the UI is done (UI_END).
        /// </summary>
        private void End()
        {
            Current = null;
            Hide();
            onViewHide?.Invoke();
            if (onUIEnd)
                Game.FSM.SendEvent("UI_END");
        }
    }
}
