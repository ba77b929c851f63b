using System;

namespace Fenratro.UI
{
    /// <summary>
    /// The title screen; OnFinish is its "press any key".
    /// </summary>
    public class UITitle : UIWindow
    {
        public Action OnFinish;

        private void OnEnable()
        {
            Log("UITitle shows the title: press any key");
        }
    }
}
