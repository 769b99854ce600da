// Stand-in for DOTween (DG.Tweening): tweens move their values over the stand-in's frame loop
// (linearly: no easing curves) and fire OnComplete; sequences, Join, Yoyo loops and Kill by
// target. Only the members the project's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo }
    public enum Ease { Linear, OutQuad }
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool started, completed, killed;

        protected Tween() { DOTween.active.Add(this); }
        internal virtual void Begin() { }
        internal abstract void Apply(float p);

        /// <summary>Moves the tween to the given time; true once all its loops are done.</summary>
        internal bool Goto(float time)
        {
            if (completed) return true;
            if (!started) { started = true; Begin(); }
            float total = loops < 0 ? float.MaxValue : duration * loops;
            bool done = time >= total;
            int loop = duration <= 0 ? 0 : (int)(Math.Min(time, total) / duration);
            float p = duration <= 0 || done ? 1 : (time - loop * duration) / duration;
            if (done) loop = loops - 1;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p);
            if (done) { completed = true; onComplete?.Invoke(); }
            return done;
        }
    }

    public class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;
        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.begin = begin; this.apply = apply;
        }
        internal override void Begin() { begin?.Invoke(); }
        internal override void Apply(float p) { apply(p); }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastStart;

        public Sequence Append(Tween t) { lastStart = duration; return Insert(duration, t); }
        public Sequence Join(Tween t) { return Insert(lastStart, t); }
        Sequence Insert(float at, Tween t)
        {
            DOTween.active.Remove(t);
            items.Add((at, t));
            duration = Math.Max(duration, at + t.duration * Math.Max(1, t.loops));
            return this;
        }
        internal override void Apply(float p)
        {
            foreach (var (at, t) in items) if (!t.killed && p * duration >= at) t.Goto(p * duration - at);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        public static Sequence Sequence() { return new Sequence(); }
        public static int Kill(object target)
        {
            var killed = active.Where(t => Equals(t.target, target)).ToList();
            foreach (var t in killed) { t.killed = true; active.Remove(t); }
            return killed.Count;
        }
        internal static void Step(float dt)
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed || t.target is UnityEngine.Object o && o == null) { active.Remove(t); continue; }
                t.elapsed += dt;
                if (t.Goto(t.elapsed)) active.Remove(t);
            }
        }
        internal static void Clear() { active.Clear(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        /// <summary>
        /// The ease argument is dropped here, while DOTween applies it and, when SetEase is never
        /// called, uses its default ease OutQuad, so every tween of this stub stays linear.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>Tweens play as soon as they are made, as DOTween's autoPlay does.</summary>
        public static T Play<T>(this T t) where T : Tween { return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return Vector3.Lerp(a, b, p); }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            var start = Vector3.zero;
            return new Tweener(t, duration, () => start = t.localScale, p => t.localScale = Lerp(start, Vector3.one * endValue, p));
        }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            var start = Vector3.zero;
            return new Tweener(t, duration, () => start = t.localPosition, p => t.localPosition = Lerp(start, endValue, p));
        }
        /// <summary>
        /// The mode is ignored in this method and in DOLocalRotate: each Euler angle is lerped on
        /// its own, so going from 350 to 10 on one axis turns back through 180, where DOTween's
        /// Fast mode takes the shortest way round.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var start = Vector3.zero;
            return new Tweener(t, duration, () => start = t.eulerAngles, p => t.eulerAngles = Lerp(start, endValue, p));
        }
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var start = Vector3.zero;
            return new Tweener(t, duration, () => start = t.localEulerAngles, p => t.localEulerAngles = Lerp(start, endValue, p));
        }
        /// <summary>Shakes around the start position, coming back to it at the end.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            // Vibrato, randomness and snapping are ignored here: each frame draws a fresh random x
            // and y offset of up to half the strength, shrinking towards the end when fadeOut is
            // set, while DOTween uses vibrato and randomness to shape the shake.
            var start = Vector3.zero;
            var random = new System.Random();
            return new Tweener(t, duration, () => start = t.localPosition, p => t.localPosition = p >= 1 ? start
                : start + new Vector3((float)random.NextDouble() - 0.5f, (float)random.NextDouble() - 0.5f, 0) * strength * (fadeOut ? 1 - p : 1));
        }
        /// <summary>Punches towards the given offset and back, coming to rest at the start position.</summary>
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato)
        {
            var start = Vector3.zero;
            return new Tweener(t, duration, () => start = t.localPosition,
                p => t.localPosition = start + punch * (float)Math.Sin(p * Math.PI * Math.Max(1, vibrato)) * (1 - p));
        }
        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            var start = Color.white;
            return new Tweener(g, duration, () => start = g.color, p => g.color = Color.Lerp(start, endValue, p));
        }
        public static int DOKill(this Component c) { return DOTween.Kill(c); }
    }

    // Imported by the scripts, with no member used: a namespace needs a type to exist.
    namespace Core { internal static class Namespace { } }
    namespace Plugins { internal static class Namespace { } }
    namespace Plugins.Core.PathCore { internal static class Namespace { } }
}
