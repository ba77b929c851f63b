using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UIRegistration : MonoBehaviour
    {
        public Action OnEnterGame;
        public Action OnEnterMain;
        public void Show()
        { throw new NotImplementedException(); }
        public void Close()
        { throw new NotImplementedException(); }
    }
}
