using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UIOption : MonoBehaviour
    {
        public Action OnUIHide;
        public void Close()
        { throw new NotImplementedException(); }
    }
}
