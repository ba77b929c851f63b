using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UINurturance : MonoBehaviour
    {
        public void Show()
        { throw new NotImplementedException(); }
        public void Hide()
        { throw new NotImplementedException(); }
        public void ResetNurturanceOrder(bool flag)
        { throw new NotImplementedException(); }
        public void ResetCameraMode()
        { throw new NotImplementedException(); }
        public void TransitionIn()
        { throw new NotImplementedException(); }
        public void AddNurturanceReward()
        { throw new NotImplementedException(); }
    }
}
