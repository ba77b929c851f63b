using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UIMain : MonoBehaviour
    {
        public Action NewGamePressed;
        public Action LoadGamePressed;
        public Action OptionPressed;
        public Action OuitGamePressed;
        public Action MemberListPressed;
        public void Show()
        { throw new NotImplementedException(); }
        public void Hide()
        { throw new NotImplementedException(); }
        public void Close()
        { throw new NotImplementedException(); }
    }
}
