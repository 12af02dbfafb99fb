// Stand-in for DOTween (DG.Tweening): tweens and sequences really run. Each frame (Engine.OnFrame)
// they advance with Time.time, set their target's value through its getter/setter and call their
// callbacks. A tween captures its start value when it first plays (for a nested one: when its
// sequence reaches it); a looping sequence rewinds its tweens to their start values on each loop.
// As in DOTween's safe mode, a tween whose target object was destroyed is dropped silently.
// Only what the game calls: DOTween.Sequence/To, Sequence.Insert/InsertCallback/AppendInterval,
// SetEase/SetDelay/SetLoops/SetRelative/OnComplete, Kill, IsPlaying and the DO* shortcuts.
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

    /// <summary>
    /// Only these five eases exist in this stub, and Eased has a formula for Linear, InQuad and
    /// InOutQuad, with every other value falling back to OutQuad; DOTween itself offers many more
    /// eases, such as sine, cubic, elastic and bounce.
    /// </summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad }
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal bool relative, killed, completed, inSequence;
        public TweenCallback onComplete;
        float startTime, elapsed, position = -1; // position in the current loop; -1 before the first frame
        int completedLoops;

        internal Tween() { DOTween.Play(this); startTime = Time.time; }

        internal bool TargetGone => !ReferenceEquals(target, null) && !target;

        /// <summary>Moves the tween forward to position pos in its current loop (0..duration).</summary>
        internal abstract void Goto(float from, float pos);
        /// <summary>Back to the start of a loop.</summary>
        internal abstract void Rewind();

        /// <summary>Advances a top-level tween to the frame's time; true when it is finished.</summary>
        internal bool Update()
        {
            var now = Time.time - startTime - delay;
            if (now < 0) return false;
            var step = now - elapsed;
            elapsed = now;
            var pos = Math.Max(0, position) + step;
            if (duration <= 0) loops = Math.Max(1, loops);
            while (pos >= duration)
            {
                Goto(position, duration);
                if (killed) return true; // a callback killed it
                completedLoops++;
                if (loops != -1 && completedLoops >= loops) { Complete(); return true; }
                pos -= duration;
                Rewind();
                position = -1;
            }
            Goto(position, pos);
            position = pos;
            return killed;
        }

        internal void Complete()
        {
            completed = true;
            onComplete?.Invoke();
        }
    }

    /// <summary>A tween of one value from its start (read when it first plays) to an end value.</summary>
    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;
        bool started;

        internal override void Goto(float from, float pos)
        {
            if (TargetGone) { killed = true; return; }
            if (!started) { started = true; startup(); }
            apply(Eased(duration <= 0 ? 1 : Mathf.Clamp01(pos / duration)));
        }

        internal override void Rewind() { if (started && !TargetGone) apply(0); }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                default: return 1 - (1 - t) * (1 - t); // OutQuad
            }
        }

        internal static Tweener Make<T>(UnityEngine.Object target, DOGetter<T> get, DOSetter<T> set, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var tween = new Tweener { target = target, duration = duration };
            T from = default, to = endValue;
            tween.startup = () => { from = get(); to = tween.relative ? add(from, endValue) : endValue; };
            tween.apply = k => set(lerp(from, to, k));
            return tween;
        }
    }

    public sealed class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; public bool done; }
        readonly List<Item> items = new List<Item>();
        bool sorted;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            t.inSequence = true;
            var at = atPosition + t.delay; // a nested tween's delay moves its place, as in DOTween
            items.Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.duration);
            sorted = false;
            return this;
        }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            items.Add(new Item { at = atPosition, callback = callback });
            duration = Math.Max(duration, atPosition);
            sorted = false;
            return this;
        }

        internal override void Goto(float from, float pos)
        {
            if (!sorted) { var order = items.OrderBy(i => i.at).ToList(); items.Clear(); items.AddRange(order); sorted = true; }
            foreach (var item in items.ToList())
            {
                if (killed) return;
                if (item.callback != null)
                {
                    if (from < item.at && item.at <= pos) item.callback();
                    continue;
                }
                var t = item.tween;
                if (item.at > pos || (item.done && item.at + t.duration < from)) continue;
                var local = Math.Min(pos - item.at, t.duration);
                t.Goto(-1, local);
                if (t.killed) // its target is gone: drop it, and the sequence once nothing is left
                {
                    items.Remove(item);
                    if (items.Count == 0) killed = true;
                    continue;
                }
                if (!item.done && local >= t.duration) { item.done = true; t.onComplete?.Invoke(); }
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].done = false;
                items[i].tween?.Rewind();
            }
        }

        internal void KillNested() { foreach (var i in items) if (i.tween != null) i.tween.killed = true; }
    }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Tweener.Make(null, getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b);

        static int generation;

        internal static void Play(Tween t)
        {
            // Tweens of an earlier scene (Engine.Reset) are dropped.
            if (generation != Engine.Generation) { playing.Clear(); generation = Engine.Generation; }
            playing.Add(t);
            // Hooked again each time: Engine.Reset drops the frame's listeners.
            Engine.OnFrame -= Update;
            Engine.OnFrame += Update;
        }
        internal static void Remove(Tween t) => playing.Remove(t);

        static void Update()
        {
            foreach (var t in playing.ToList())
            {
                if (t.killed) { playing.Remove(t); continue; }
                try { if (t.Update()) playing.Remove(t); }
                catch (Exception e) { playing.Remove(t); Debug.LogException(e); }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? Ease.OutQuad : ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete it first jumps to its end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed || t.completed) return;
            if (complete) { t.Goto(-1, t.duration); t.Complete(); }
            t.killed = true;
            (t as Sequence)?.KillNested();
            DOTween.Remove(t);
        }
        public static bool IsPlaying(this Tween t) => !t.killed && !t.completed;
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float k) => a + (b - a) * k;
        static Vector2 Lerp(Vector2 a, Vector2 b, float k) => a + (b - a) * k;

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => Tweener.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp, (a, b) => a + b);
        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

        /// <summary>
        /// The snapping argument is ignored here, so positions keep their fractions; in DOTween,
        /// passing true rounds each tweened value to a whole number.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Tweener.Make(target, () => target.position, v => target.position = v, endValue, duration, Lerp, (a, b) => a + b);

        /// <summary>
        /// snapping is ignored, as in DOMove: the x value is never rounded, unlike DOTween with
        /// snapping set to true.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweener.Make(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z),
                endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b);

        /// <summary>Fast turns the short way round on each axis; FastBeyond360 goes straight to the given angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Tweener.Make(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration,
                (a, b, k) => Lerp(a, mode == RotateMode.Fast ? a + new Vector3(Turn(a.x, b.x), Turn(a.y, b.y), Turn(a.z, b.z)) : b, k),
                (a, b) => a + b);
        static float Turn(float from, float to) { var d = (to - from) % 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }

        /// <summary>
        /// snapping is ignored here and in DOAnchorPosX and DOAnchorPosY below, so the anchored
        /// position is never rounded to whole units as DOTween does when it is true.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Tweener.Make(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Lerp, (a, b) => a + b);
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Tweener.Make(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y),
                endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b);
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Tweener.Make(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y),
                endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b);

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => Tweener.Make(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; },
                endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b);
    }
}
