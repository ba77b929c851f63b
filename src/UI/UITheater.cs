using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UITheater : MonoBehaviour
    {
        public void Show()
        { throw new NotImplementedException(); }
        public void Hide()
        { throw new NotImplementedException(); }
        public void PlayVideo(string movieId, Action onFinish)
        { throw new NotImplementedException(); }
    }
}
