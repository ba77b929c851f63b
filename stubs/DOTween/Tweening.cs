// Stand-in for DOTween (DG.Tweening): a light-intensity tween run on the frame loop.
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
    }

    public static class ShortcutExtensions
    {
        // Linear from the current intensity to endValue over duration seconds of HostLoop time, from the next frame.
        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            float start = target.intensity, elapsed = 0;
            bool Tick(float dt)
            {
                elapsed += dt;
                float k = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
                target.intensity = start + (endValue - start) * k;
                return k >= 1;
            }
            if (!Tick(0))
            {
                HostLoop.AddTicker(() => target == null || Tick(Time.deltaTime));
            }
            return new Tweener();
        }
    }
}
