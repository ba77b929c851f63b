using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fenratro.UI
{
    /// <summary>
    /// Creates each screen on its first Open under the canvas and keeps it; the resident UI is the
    /// part shown during free play.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        private readonly Dictionary<Type, Component> screens = new Dictionary<Type, Component>();
        private GameObject residentUI;

        public Component Canvas { get; set; }
        public TouchController TouchController { get; set; } = new TouchController();

        private void Awake()
        {
            var canvas = new GameObject("Canvas");
            canvas.transform.SetParent(transform);
            Canvas = canvas.transform;
            residentUI = new GameObject("ResidentUI");
            residentUI.transform.SetParent(canvas.transform);
            residentUI.SetActive(false);
        }

        /// <summary>
        /// The kept screen of type T, made on first use, shown.
        /// </summary>
        public T Open<T>() where T : Component
        {
            T ui = Get<T>();
            if (ui == null)
            {
                var go = new GameObject(typeof(T).Name);
                go.SetActive(false);
                go.transform.SetParent(Canvas.transform);
                ui = go.AddComponent<T>();
                screens[typeof(T)] = ui;
            }
            ui.gameObject.SetActive(true);
            return ui;
        }

        /// <summary>
        /// The kept screen of type T, or null if it was never opened or was destroyed.
        /// </summary>
        public T Get<T>() where T : Component
        {
            return screens.TryGetValue(typeof(T), out Component ui) && ui != null ? (T)ui : null;
        }

        public void Close<T>() where T : Component
        {
            T ui = Get<T>();
            if (ui != null)
                ui.gameObject.SetActive(false);
        }

        /// <summary>
        /// Forgets the screen, so the next Open makes a new one.
        /// </summary>
        public void Remove<T>(T ui) where T : Component
        {
            screens.Remove(typeof(T));
        }

        public void HideAll()
        {
            foreach (Component ui in screens.Values)
            {
                if (ui != null)
                    ui.gameObject.SetActive(false);
            }
            HideResidentUI();
        }

        public void HideResidentUI()
        {
            residentUI.SetActive(false);
        }

        public void OpenResidentUI()
        {
            if (!residentUI.activeSelf)
                Debug.Log("[UI] resident UI shows");
            residentUI.SetActive(true);
        }

        public void AddMessage(string message)
        {
            Debug.Log("[UI] message: " + message);
        }
    }
}
