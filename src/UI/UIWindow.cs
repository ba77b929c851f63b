using UnityEngine;

namespace Fenratro.UI
{
    /// <summary>
    /// A screen kept by UIManager: showing, hiding and closing set its GameObject's active state.
    /// </summary>
    public class UIWindow : MonoBehaviour
    {
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides the screen without running what its own Hide adds.
        /// </summary>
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
