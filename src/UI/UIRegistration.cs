using System;

namespace Fenratro.UI
{
    /// <summary>
    /// The new-game registration; OnEnterGame starts the game, OnEnterMain goes back to the menu.
    /// </summary>
    public class UIRegistration : UIWindow
    {
        public Action OnEnterGame;
        public Action OnEnterMain;

        private void OnEnable()
        {
            Log("UIRegistration shows the registration: OnEnterGame, OnEnterMain");
        }
    }
}
