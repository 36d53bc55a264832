// Stand-in for the DOTween tweening plug-in (DG.Tweening): linear tweens from the current value, loops, sequences, advanced by the engine stand-in's frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.Linear;
        internal bool unscaled, killed, started, inSequence;
        internal TweenCallback onComplete;
        internal Action startup;
        internal Action<float> apply;
        internal float elapsed;

        internal float Total => loops < 0 ? float.PositiveInfinity : duration * loops;
        bool TargetGone => target is UnityEngine.Object o && o == null;

        /// <summary>Moves to a time on its own timeline; true once it is complete.</summary>
        internal virtual bool Goto(float t)
        {
            if (TargetGone) { killed = true; return false; }
            if (!started) { started = true; startup?.Invoke(); }
            if (duration <= 0 || t >= Total)
            {
                apply(loops > 0 && loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
                return true;
            }
            int loop = (int)(t / duration);
            float f = (t - loop * duration) / duration;
            apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f);
            return false;
        }

        /// <summary>Advances a tween that runs on its own; OnComplete after the last loop.</summary>
        internal bool Advance(float scaled, float unscaledDt)
        {
            if (killed) return true;
            elapsed += unscaled ? unscaledDt : scaled;
            if (!Goto(elapsed)) return killed;
            killed = true;
            if (onComplete != null) Engine.Guard(() => onComplete());
            return true;
        }
    }

    public class Tweener : Tween
    {
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastStart;

        internal Sequence() { startup = () => { }; apply = f => { }; }

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Join(Tween t) => Insert(lastStart, t);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.active.Remove(t);
            t.inSequence = true;
            items.Add((atPosition, t));
            lastStart = atPosition;
            duration = Math.Max(duration, atPosition + t.Total);
            return this;
        }

        /// <summary>
        /// Unlike DOTween, SetLoops on a sequence has no effect on playback here: its items play
        /// once, and the sequence completes when t reaches duration.
        /// </summary>
        internal override bool Goto(float t)
        {
            foreach ((float at, Tween tween) in items)
            {
                if (t < at || tween.killed) continue;
                if (tween.Goto(t - at))
                {
                    tween.killed = true;
                    if (tween.onComplete != null) Engine.Guard(() => tween.onComplete());
                }
            }
            return t >= duration;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> active = new List<Tween>();

        public static Sequence Sequence()
        {
            var s = new Sequence();
            active.Add(s);
            return s;
        }

        internal static void Update(float scaled, float unscaledDt)
        {
            foreach (Tween t in active.ToArray())
                if (t.Advance(scaled, unscaledDt)) active.Remove(t);
        }

        internal static void Reset() { active = new List<Tween>(); }

        internal static Tweener To(object target, float duration, Action startup, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, startup = startup, apply = apply };
            active.Add(t);
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>The ease is only stored; every tween runs linearly.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>true runs on unscaled time, so it goes on while timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>From the value at the tween's start to the end value.</summary>
        static Tweener To(object target, float duration, Func<float> get, Action<float> set, float endValue)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = get(), f => set(from + (endValue - from) * f));
        }

        static Tweener To(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = get(), f => set(Vector3.LerpUnclamped(from, endValue, f)));
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            To(t, duration, () => t.position.x, v => t.position = new Vector3(v, t.position.y, t.position.z), endValue);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            To(t, duration, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), endValue);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            To(t, duration, () => t.localPosition.x, v => t.localPosition.x = v, endValue);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            To(t, duration, () => t.localPosition.y, v => t.localPosition.y = v, endValue);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () => t.localPosition, v => t.localPosition = v, endValue);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () => t.localScale, v => t.localScale = v, endValue);

        /// <summary>
        /// Lerps each Euler angle on its own, so 350 to 10 degrees turns 340 degrees backwards.
        /// DOTween's default rotate mode takes the shortest route, 20 degrees.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, endValue);

        /// <summary>Shakes around the start scale and ends at it.</summary>
        public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(t, duration, () => from = t.localScale, f =>
            {
                float wave = f >= 1 ? 0 : strength * (1 - f) * (float)Math.Sin(f * vibrato * 2 * Math.PI);
                t.localScale = from + new Vector3(wave, wave, 0);
            });
        }

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            To(r, duration, () => r.color.a, v => r.color = WithAlpha(r.color, v), endValue);

        public static Tweener DOFade(this Image image, float endValue, float duration) =>
            To(image, duration, () => image.color.a, v => image.color = WithAlpha(image.color, v), endValue);

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            Color from = Color.white;
            return DOTween.To(r, duration, () => from = r.color, f => r.color = Color.LerpUnclamped(from, endValue, f));
        }

        public static Tweener DOFillAmount(this Image image, float endValue, float duration) =>
            To(image, duration, () => image.fillAmount, v => image.fillAmount = v, endValue);

        public static Tweener DOTime(this TrailRenderer r, float endValue, float duration) =>
            To(r, duration, () => r.time, v => r.time = v, endValue);

        /// <summary>Kills the tweens whose target is this.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in DOTween.active)
            {
                if (ReferenceEquals(t.target, target) && !t.killed) { t.killed = true; n++; }
            }
            return n;
        }

        static Color WithAlpha(Color c, float a) => new Color(c.r, c.g, c.b, a);
    }
}
