using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UISaveLoad : MonoBehaviour
    {
        public Action OnEnterMain;
        public void SetSaveLoad(bool isSave)
        { throw new NotImplementedException(); }
        public void Close()
        { throw new NotImplementedException(); }
    }
}
