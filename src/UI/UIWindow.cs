using UnityEngine;

namespace Fenratro.UI
{
    /// <summary>
    /// A screen kept by UIManager: showing, hiding and closing set its GameObject's active state.
    /// </summary>
    public class UIWindow : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        protected static void Log(string text)
        {
            Debug.Log("[UI] " + text);
        }
    }
}
