// Stand-in for DOTween: tweens advance on the engine's frame loop over scaled simulated time (linear for every ease).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear = 1, InCubic = 8, OutCubic = 9, InOutCubic = 10, InOutQuart = 13 }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, steps, createdFrame;
        internal LoopType loopType;
        internal bool speedBased, started, paused, killed;
        internal TweenCallback onComplete;

        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal virtual float Startup() => 0f;
        internal virtual void Render(float p) { }

        internal bool Goto(float t)
        {
            if (!started)
            {
                started = true;
                float distance = Startup();
                if (speedBased) duration = duration > 0f ? distance / duration : 0f;
            }
            bool end = t >= Full - 1e-4f;
            int loop = duration <= 0f ? 0 : (int)(t / duration);
            float p = duration <= 0f ? 1f : t / duration - loop;
            if (end)
            {
                loop = Math.Max(loops - 1, 0);
                p = 1f;
            }
            Render(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - p : p);
            return end;
        }

        internal void Complete()
        {
            killed = true;
            try { onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<float> startup;
        readonly Action<float> render;

        internal Tweener(object target, float duration, Func<float> startup, Action<float> render)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.render = render;
        }

        internal override float Startup() => startup();
        internal override void Render(float p) => render(p);
    }

    public sealed class Sequence : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            Engine.Ticked += Tick;
            Engine.Resetting += active.Clear;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            tween.createdFrame = Engine.inFrame ? Time.frameCount : -1;
            active.Add(tween);
            return tween;
        }

        static void Tick()
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed || t.paused || t.createdFrame == Time.frameCount) continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.killed = true;
                    continue;
                }
                t.elapsed += Time.deltaTime;
                if (t.elapsed < t.delay) continue;
                bool end;
                try { end = t.Goto(t.elapsed - t.delay); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.killed = true;
                    continue;
                }
                if (end && !t.killed) t.Complete();
            }
            active.RemoveAll(t => t.killed);
        }

        internal static int Each(object target, Action<Tween> action)
        {
            var found = active.Where(t => !t.killed && Equals(t.target, target)).ToList();
            found.ForEach(action);
            return found.Count;
        }

        public static Sequence Sequence() => Add(new Sequence());
        public static bool IsTweening(object target, bool alsoCheckIfIsPlaying = false) =>
            active.Any(t => !t.killed && Equals(t.target, target) && !(alsoCheckIfIsPlaying && t.paused));

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Float(null, getter, setter, endValue, duration);

        internal static Tweener Float(object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return Add(new Tweener(target, duration, () => Math.Abs(endValue - (from = getter())), p => setter(from + (endValue - from) * p)));
        }

        internal static Tweener Vector(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            var from = Vector3.zero;
            return Add(new Tweener(target, duration, () => Vector3.Distance(from = getter(), endValue), p => setter(Vector3.LerpUnclamped(from, endValue, p))));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (!complete || t.loops < 0)
            {
                t.killed = true;
                return;
            }
            t.Goto(t.Full);
            t.Complete();
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here, whereas in DOTween true rounds every tweened value to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.Vector(target, () => target.position, v => target.position = v, endValue, duration);
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        /// <summary>
        /// Euler angles are interpolated one component at a time here, so going from 350 to 10
        /// degrees turns 340 degrees backwards, whereas DOTween's Fast mode takes the shortest way
        /// round.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Vector(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Each(target, t => t.Kill(complete));
        public static int DOPause(this Component target) => DOTween.Each(target, t => t.paused = true);
        public static int DOPlay(this Component target) => DOTween.Each(target, t => t.paused = false);
    }

    public static class DOTweenModuleUI
    {
        /// <summary>
        /// snapping is ignored by both anchor tweens here, whereas DOTween rounds the values to
        /// whole numbers when it is true.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.Vector(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            DOTween.Float(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);
    }
}

namespace DG.Tweening.Core { }
