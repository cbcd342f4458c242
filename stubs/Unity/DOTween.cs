// Stand-in for the DOTween plug-in (DG.Tweening, with its DOTweenModuleUI): tweens run on the player loop's clock.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InOutExpo, OutFlash }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal bool autoKill = true, paused, killed, complete, begun;
        internal Func<Action<float>> setup;
        Action<float> apply;
        internal TweenCallback onComplete, onUpdate;
        public TweenCallback onStepComplete;

        // Moves the tween to the given time since its start (delay included); the start value is read when the delay ends.
        internal void Goto(float t)
        {
            elapsed = t;
            if (t < delay || complete) return;
            if (!begun)
            {
                begun = true;
                apply = setup?.Invoke();
            }
            var p = duration <= 0 ? 1 : Math.Min(1, (t - delay) / duration);
            PlayerLoop.Guard(() => apply?.Invoke(p));
            if (onUpdate != null) PlayerLoop.Guard(() => onUpdate());
            if (p < 1) return;
            complete = true;
            if (onStepComplete != null) PlayerLoop.Guard(() => onStepComplete());
            if (onComplete != null) PlayerLoop.Guard(() => onComplete());
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween t)> items = new List<(float, Tween)>();
        internal float last;

        internal Sequence() => setup = () => p =>
        {
            foreach (var (at, t) in items.ToArray()) t.Goto(p * duration - at);
        };

        internal Sequence Add(float at, Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add((at, t));
            duration = Math.Max(duration, at + t.delay + t.duration);
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.paused || t.complete) continue;
                if (t.target is UnityEngine.Object o && o == null) t.killed = true;
                else t.Goto(t.elapsed + dt);
                if (t.complete && t.autoKill) t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(new Tweener { duration = duration, setup = () => { var s = getter(); return p => setter(s + (endValue - s) * p); } });

        public static Sequence Sequence() => Add(new Sequence());

        public static int Kill(object target, bool complete = false)
        {
            var hit = tweens.Where(t => t.target == target && !t.killed).ToArray();
            foreach (var t in hit) t.Kill(complete);
            return hit.Length;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (complete) t.Goto(t.delay + t.duration);
            t.killed = true;
            DOTween.tweens.Remove(t);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.paused = true;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.paused = false;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>
        /// The ease is ignored, so every tween here moves linearly, unlike DOTween, which shapes
        /// the progress by the chosen ease curve.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.last = s.duration;
            return s.Add(s.duration, t);
        }

        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.last, t);
        public static Sequence AppendInterval(this Sequence s, float interval) => s.Append(new Tweener { duration = interval });
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Append(new Tweener { onComplete = callback });
    }

    public static class ShortcutExtensions
    {
        internal static Tweener To(object target, float duration, Func<Action<float>> setup) =>
            DOTween.Add(new Tweener { target = target, duration = duration, setup = setup });

        static float L(float a, float b, float p) => a + (b - a) * p;

        /// <summary>
        /// The snapping flag is ignored here and in the other moves; in DOTween it rounds the
        /// tweened values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            To(target, duration, () => { var s = target.localPosition; return p => target.localPosition = Vector3.Lerp(s, endValue, p); });

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            To(target, duration, () => { var s = target.localPosition.x; return p => { var v = target.localPosition; v.x = L(s, endValue, p); target.localPosition = v; }; });

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            To(target, duration, () => { var s = target.localPosition.y; return p => { var v = target.localPosition; v.y = L(s, endValue, p); target.localPosition = v; }; });

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            To(target, duration, () => { var s = target.position; return p => target.position = Vector3.Lerp(s, endValue, p); });

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            To(target, duration, () => { var s = target.position.y; return p => { var v = target.position; v.y = L(s, endValue, p); target.position = v; }; });

        /// <summary>
        /// Each segment between points gets an equal share of the duration whatever its length,
        /// whereas DOTween moves along a path at a speed set by its length.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration) =>
            To(target, duration, () =>
            {
                var pts = new[] { target.position }.Concat(path).ToArray();
                return p =>
                {
                    var f = p * (pts.Length - 1);
                    var i = Math.Min((int)f, pts.Length - 2);
                    target.position = pts.Length < 2 ? pts[0] : Vector3.Lerp(pts[i], pts[i + 1], f - i);
                };
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => { var s = target.localScale; return p => target.localScale = Vector3.Lerp(s, endValue, p); });

        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

        /// <summary>
        /// Both shakes have no setup, so they only wait out the duration and leave the target as it
        /// is, whereas DOTween shakes its rotation or scale.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            To(target, duration, null);

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            To(target, duration, null);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            ShortcutExtensions.To(target, duration, () => { var s = target.color; return p => target.color = Color.Lerp(s, endValue, p); });

        public static Tweener DOFade(this Text target, float endValue, float duration) =>
            ShortcutExtensions.To(target, duration, () => { var s = target.color.a; return p => { var c = target.color; c.a = s + (endValue - s) * p; target.color = c; }; });

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            ShortcutExtensions.To(target, duration, () => { var s = target.fillAmount; return p => target.fillAmount = s + (endValue - s) * p; });
    }
}
