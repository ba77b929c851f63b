using System;

namespace Fenratro.UI
{
    /// <summary>
    /// The main menu; each button calls its callback.
    /// </summary>
    public class UIMain : UIWindow
    {
        public Action NewGamePressed;
        public Action LoadGamePressed;
        public Action OptionPressed;
        public Action OuitGamePressed;
        public Action MemberListPressed;

        private void OnEnable()
        {
            Log("UIMain shows the menu: NewGamePressed, LoadGamePressed, OptionPressed, MemberListPressed, OuitGamePressed");
        }
    }
}
