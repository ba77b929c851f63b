using System;

namespace Fenratro.UI
{
    /// <summary>
    /// The options screen; its back button hides it and calls OnUIHide.
    /// </summary>
    public class UIOption : UIWindow
    {
        public Action OnUIHide;

        private void OnEnable()
        {
            Log($"UIOption shows the options: language {GameConfig.Language}, music volume {GameConfig.MusicVolume}, sound volume {GameConfig.SoundVolume}, {GameConfig.Resolution}, back");
        }

        public void Back()
        {
            Hide();
            OnUIHide?.Invoke();
        }
    }
}
