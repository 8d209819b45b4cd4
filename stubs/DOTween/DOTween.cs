// Stand-in for DOTween (DG.Tweening): tweens that move a value over their delay and duration on the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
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
        internal Ease ease = Ease.OutQuad;
        internal bool active = true, started;
        internal Action begin;
        internal Action<float> apply;

        /// <summary>The eased share of the way at time share t (OutQuad).</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            return 1 - (1 - t) * (1 - t);
        }

        /// <summary>Advances the tween; returns false once it has finished or lost its target.</summary>
        internal bool Update(float dt)
        {
            if (!active) return false;
            if (target is UnityEngine.Object o && !o) return active = false;
            elapsed += dt;
            if (elapsed < delay) return true;
            var t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            Goto(t);
            return active = t < 1;
        }

        internal void Goto(float t)
        {
            if (!started)
            {
                started = true;
                begin();
            }
            apply(Evaluate(ease, t));
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTween.s_tweens.Add(this);
        }

        internal static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            var from = Vector3.zero;
            return new Tweener(target, duration, () => from = get(), k => set(Vector3.LerpUnclamped(from, end, k)));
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
                    alive = t.active = false;
                }
                if (!alive) s_tweens.Remove(t);
            }
        }

        internal static void Clear() => s_tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => Tweener.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }
}
