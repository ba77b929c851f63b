using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UIManager : MonoBehaviour
    {
        public Component Canvas { get; set; }
        public TouchController TouchController { get; set; }
        public T Open<T>() where T : Component
        { throw new NotImplementedException(); }
        public T Get<T>() where T : Component
        { throw new NotImplementedException(); }
        public void Close<T>() where T : Component
        { throw new NotImplementedException(); }
        public void Remove<T>(T ui) where T : Component
        { throw new NotImplementedException(); }
        public void HideAll()
        { throw new NotImplementedException(); }
        public void HideResidentUI()
        { throw new NotImplementedException(); }
        public void OpenResidentUI()
        { throw new NotImplementedException(); }
        public void AddMessage(string message)
        { throw new NotImplementedException(); }
    }
}
