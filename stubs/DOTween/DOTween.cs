// Stand-in for DOTween (DG.Tweening): tweens that move a value over their delay and duration on the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true, started;
        internal Action begin;
        internal Action<float> apply;

        /// <summary>Power curves by name: Quad 2, Cubic 3 (Sine taken as Quad); Unset is DOTween's default OutQuad.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            var n = ease.ToString();
            double p = n.EndsWith("Cubic") ? 3 : 2;
            if (ease == Ease.Linear) return t;
            if (n.StartsWith("InOut")) return t < 0.5f ? (float)Math.Pow(2 * t, p) / 2 : 1 - (float)Math.Pow(2 - 2 * t, p) / 2;
            return n.StartsWith("In") ? (float)Math.Pow(t, p) : 1 - (float)Math.Pow(1 - t, p);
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
            if (t < 1) return true;
            Finish();
            return false;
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

        internal void Finish()
        {
            active = false;
            onComplete?.Invoke();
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

        /// <summary>Kills the tweens of the target (completing them first when asked); returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            var list = s_tweens.Where(t => t.active && Equals(t.target, targetOrId)).ToArray();
            foreach (var t in list) t.Kill(complete);
            return list.Length;
        }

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

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Tweener.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Tweener.To(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => Tweener.To(target, () => new Vector3(target.alpha, 0, 0), v => target.alpha = v.x, new Vector3(endValue, 0, 0), duration);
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

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete it first jumps to the end and calls onComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete)
            {
                t.Goto(1);
                t.Finish();
            }
            t.active = false;
        }

        public static bool IsActive(this Tween t) => t != null && t.active;
    }
}
