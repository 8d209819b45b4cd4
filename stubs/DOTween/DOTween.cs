// Stand-in for DOTween (DG.Tweening): tweens that move a value over their delay and duration on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal bool started;
        internal Action begin;
        internal Action<float> apply;

        /// <summary>Advances the tween; returns false once it has finished or lost its target.</summary>
        internal bool Update(float dt)
        {
            if (target is UnityEngine.Object o && !o) return false;
            elapsed += dt;
            if (elapsed < delay) return true;
            var t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            if (!started)
            {
                started = true;
                begin();
            }
            apply(1 - (1 - t) * (1 - t));
            return t < 1;
        }
    }

    public class Tweener : Tween
    {
        /// <summary>A tween from the value at its start (after the delay) to <paramref name="end"/>.</summary>
        internal Tweener(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            var from = Vector3.zero;
            this.target = target;
            this.duration = duration;
            begin = () => from = get();
            apply = k => set(Vector3.LerpUnclamped(from, end, k));
            DOTween.s_tweens.Add(this);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_tweens = new List<Tween>();

        internal static void Step(float dt)
        {
            foreach (var t in s_tweens.ToArray())
            {
                bool alive;
                try { alive = t.Update(dt); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    alive = false;
                }
                if (!alive) s_tweens.Remove(t);
            }
        }

        internal static void Clear() => s_tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>OutQuad, the only ease, is what every tween runs.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }
}
