using System;
using System.Collections;
using UnityEngine;

namespace Fenratro.UI
{
    /// <summary>
    /// The black screen: a fade shows it; fading in clears it (it hides at the end), fading out
    /// leaves it black.
    /// </summary>
    public class UIBlackScreen : UIWindow
    {
        public void DoFade(bool fadeIn, float time, Action onCompleted)
        {
            Show();
            Log($"UIBlackScreen fades {(fadeIn ? "in" : "out")} ({time} s)");
            StopAllCoroutines();
            StartCoroutine(Fade(fadeIn, time, onCompleted));
        }

        private IEnumerator Fade(bool fadeIn, float time, Action onCompleted)
        {
            yield return new WaitForSeconds(time);
            if (fadeIn)
                Hide();
            onCompleted?.Invoke();
        }
    }
}
