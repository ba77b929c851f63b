using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UIEnding : MonoBehaviour
    {
        public Action Finish;
        public void Show()
        { throw new NotImplementedException(); }
        public void Hide()
        { throw new NotImplementedException(); }
        public void AddEnding(string ending, string music)
        { throw new NotImplementedException(); }
        public void NextEnding()
        { throw new NotImplementedException(); }
    }
}
