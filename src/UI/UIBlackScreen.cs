using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UIBlackScreen : MonoBehaviour
    {
        public void DoFade(bool fadeIn, float time, Action onCompleted)
        { throw new NotImplementedException(); }
    }
}
