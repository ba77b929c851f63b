using System.Collections;

namespace Fenratro.UI
{
    /// <summary>
    /// The loading screen: its play type is the transition it shows (Normal: none, so it hides)
    /// and its value the progress of the load.
    /// </summary>
    public class UILoading : UIWindow
    {
        private LoadingType playType;

        private void OnEnable()
        {
            Log("UILoading shows the loading screen");
        }

        public void SetPlayType(UILoading.LoadingType type)
        {
            playType = type;
            if (type == LoadingType.Normal)
                Hide();
            else
                Show();
        }

        /// <summary>
        /// Lets the running transition end first (one frame), then sets the play type.
        /// </summary>
        public void SetPlayTypeAsync(UILoading.LoadingType type)
        {
            if (isActiveAndEnabled)
                StartCoroutine(SetPlayTypeLater(type));
            else
                SetPlayType(type);
        }

        private IEnumerator SetPlayTypeLater(LoadingType type)
        {
            yield return null;
            SetPlayType(type);
        }

        public void SetValue(int current, int max)
        {
            Log($"UILoading {playType} {current}/{max}");
        }

        public void ReSetValue()
        {
            SetValue(0, 0);
        }

        public enum LoadingType
        {
            Normal,
            ChangeScene,
            DayToNight,
            NightToDay,
        }
    }
}
