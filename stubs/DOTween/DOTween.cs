// Stand-in for DOTween: DOVirtual.Float tweens a value over a duration on the player loop's
// clock, calling back each frame and once when complete; Kill stops it (and is safe on null).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<T>(T value);

    public enum Ease { Linear }

    public class Tween
    {
        internal TweenCallback onComplete;
        internal bool killed;
    }

    public class Tweener : Tween
    {
        static readonly List<Tweener> running = new List<Tweener>();
        static bool hooked;
        readonly float from, to, duration;
        readonly TweenCallback<float> onUpdate;
        float elapsed;

        internal Tweener(float from, float to, float duration, TweenCallback<float> onUpdate)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.onUpdate = onUpdate;
            if (!hooked) PlayerLoop.frameHooks += Step;
            hooked = true;
            running.Add(this);
        }

        static void Step(float dt)
        {
            foreach (Tweener t in running.ToArray())
            {
                if (t.killed) { running.Remove(t); continue; }
                t.elapsed += dt;
                float k = t.duration <= 0 ? 1f : System.Math.Min(1f, t.elapsed / t.duration);
                if (t.onUpdate != null) t.onUpdate(t.from + (t.to - t.from) * k);
                if (k < 1f) continue;
                running.Remove(t);
                t.killed = true;
                if (t.onComplete != null) t.onComplete();
            }
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return new Tweener(from, to, duration, onVirtualUpdate);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored in this stub, so every tween runs linearly; DOTween applies the
        /// chosen ease.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// complete is ignored here, so Kill(true) never calls onComplete, unlike DOTween, which
        /// completes the tween first.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.killed = true;
        }
    }
}
