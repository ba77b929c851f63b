using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UITitle : MonoBehaviour
    {
        public Action OnFinish;
        public void Show()
        { throw new NotImplementedException(); }
        public void Close()
        { throw new NotImplementedException(); }
    }
}
