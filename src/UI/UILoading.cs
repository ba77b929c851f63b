using System;
using UnityEngine;

namespace Fenratro.UI
{
    public class UILoading : MonoBehaviour
    {
        public void SetPlayType(UILoading.LoadingType type)
        { throw new NotImplementedException(); }
        public void SetPlayTypeAsync(UILoading.LoadingType type)
        { throw new NotImplementedException(); }
        public void SetValue(int current, int max)
        { throw new NotImplementedException(); }
        public void ReSetValue()
        { throw new NotImplementedException(); }
        public enum LoadingType
        {
            Normal,
            ChangeScene,
            DayToNight,
            NightToDay,
        }
    }
}
