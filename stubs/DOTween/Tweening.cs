// Stand-in for DOTween (DG.Tweening): a light-intensity tween run on the frame loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        Action onComplete;
        internal bool killed;

        public bool IsComplete { get; private set; }

        public void Kill() => killed = true;

        // Called when the tween ends (at once if it has).
        public Tweener OnComplete(Action action)
        {
            onComplete += action;
            if (IsComplete)
            {
                Finish();
            }
            return this;
        }

        internal bool Finish()
        {
            IsComplete = true;
            var a = onComplete;
            onComplete = null;
            a?.Invoke();
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        // Linear from the current intensity to endValue over duration seconds of HostLoop time, from the next frame.
        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            var tween = new Tweener();
            float start = target.intensity, elapsed = 0;
            bool Tick(float dt)
            {
                elapsed += dt;
                float k = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
                target.intensity = start + (endValue - start) * k;
                return k >= 1 && tween.Finish();
            }
            if (!Tick(0))
            {
                HostLoop.AddTicker(() => tween.killed || target == null || Tick(Time.deltaTime));
            }
            return tween;
        }
    }
}
