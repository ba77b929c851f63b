using System;
using Fenratro.Data;
using UnityEngine;

namespace Fenratro.UI
{
    public class UITalk : MonoBehaviour
    {
        public void SetFirstTalk(Talk talk, Action onViewHide, bool onUIEnd)
        { throw new NotImplementedException(); }
    }
}
