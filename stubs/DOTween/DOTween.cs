// Stand-in for DOTween (DG.Tweening): tweens interpolate values on the engine's virtual clock and run their
// callbacks; sequences run their parts in order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InBack, OutBack, InOutBack, OutBounce, OutElastic }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum UpdateType { Normal, Late, Fixed, Manual }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }

    public abstract class Tween
    {
        internal float duration, delay, elapsed, delayElapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool playing = true, killed, autoKill = true, completed, isBackwards, inSequence, ignoreTimeScale;
        internal object target, id;
        internal TweenCallback onComplete, onKill, onUpdate, onStart;
        private bool startedOnce;
        /// <summary>How fast the tween runs against game time.</summary>
        public float timeScale = 1;

        /// <summary>Applies the eased position (0..1) of one loop.</summary>
        internal abstract void Apply(float t, bool firstLoopStart);

        internal float FullDuration => delay + (loops < 0 ? float.PositiveInfinity : duration * loops);

        /// <summary>Moves the tween to time "to" (seconds from its start, delay included).</summary>
        internal void Goto(float to)
        {
            if (killed) return;
            // onStart fires on the first Goto, even while the delay is still running. DOTween
            // fires OnStart only once the delay has passed.
            if (!startedOnce) { startedOnce = true; onStart?.Invoke(); }
            delayElapsed = Math.Min(to, delay);
            float t = Math.Max(0, to - delay);
            if (to < delay) return;
            int loop = duration <= 0 ? (loops < 0 ? 0 : Math.Max(loops - 1, 0)) : (int)(t / duration);
            bool done = loops >= 0 && t >= duration * loops;
            if (done) loop = Math.Max(loops - 1, 0);
            float local = done ? duration : t - loop * duration;
            if (loop != loopsDone) loopsDone = loop;
            float p = duration <= 0 ? 1 : Mathf.Clamp01(local / duration);
            // LoopType.Incremental plays here like Restart, with only Yoyo reversing odd loops.
            // DOTween instead adds each loop's change onto the previous loop's end.
            bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
            Apply(Evaluate(ease, back ? 1 - p : p), loop == 0);
            elapsed = t;
            onUpdate?.Invoke();
            if (done && !completed)
            {
                completed = true;
                onComplete?.Invoke();
                if (autoKill && !inSequence) Kill();
            }
        }

        internal void Tick(float dt)
        {
            if (killed || !playing || completed) return;
            Goto(delayElapsed + elapsed + dt * timeScale);
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !completed) Goto(FullDuration);
            killed = true;
            onKill?.Invoke();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.OutBack: return 1 + (s + 1) * (float)Math.Pow(t - 1, 3) + s * (float)Math.Pow(t - 1, 2);
                case Ease.InOutBack: return t < 0.5f ? Evaluate(Ease.InBack, t * 2) / 2 : 0.5f + Evaluate(Ease.OutBack, t * 2 - 1) / 2;
                // OutBounce, OutElastic and Unset all land here and run as OutQuad. DOTween gives
                // bounce and elastic their own curves.
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Action<float, bool> apply;
        /// <summary>Sets where the tween starts from (added to its start when relative).</summary>
        internal Action<object, bool> setStart;
        internal Tweener(Action<float, bool> apply) { this.apply = apply; }
        internal override void Apply(float t, bool firstLoopStart) => apply(t, firstLoopStart);
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> parts = new List<(float, Tween, TweenCallback)>();
        private float lastStart;
        private readonly HashSet<TweenCallback> fired = new HashSet<TweenCallback>();

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                tween.inSequence = true;
                tween.playing = false;
                DOTween.active.Remove(tween);
                duration = Math.Max(duration, at + tween.FullDuration);
            }
            else duration = Math.Max(duration, at);
            parts.Add((at, tween, callback));
        }

        public Sequence Append(Tween t) { lastStart = duration; Add(duration, t, null); return this; }
        public Sequence Join(Tween t) { Add(lastStart, t, null); return this; }
        public Sequence Insert(float at, Tween t) { Add(at, t, null); return this; }
        public Sequence Prepend(Tween t)
        {
            float shift = t.FullDuration;
            for (int i = 0; i < parts.Count; i++) parts[i] = (parts[i].at + shift, parts[i].tween, parts[i].callback);
            duration += shift;
            parts.Insert(0, (0, t, null));
            t.inSequence = true; t.playing = false; DOTween.active.Remove(t);
            return this;
        }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { Add(duration, null, callback); return this; }
        public Sequence InsertCallback(float at, TweenCallback callback) { Add(at, null, callback); return this; }

        internal override void Apply(float t, bool firstLoopStart)
        {
            float time = t * duration;
            foreach ((float at, Tween tween, TweenCallback callback) in parts.ToList())
            {
                if (time < at) continue;
                if (tween != null) tween.Goto(time - at);
                else if (fired.Add(callback)) callback();
            }
            if (t >= 1 && loops != 1) fired.Clear();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        private static bool hooked;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!hooked) { hooked = true; Engine.AddTicker(Update); Engine.ResetHooks += () => { active.Clear(); hooked = false; }; }
            active.Add(tween);
            return tween;
        }

        private static void Update()
        {
            foreach (Tween t in active.ToList())
            {
                t.Tick(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
                if (t.killed) active.Remove(t);
            }
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(Func<float> getter, Action<float> setter, float end, float duration)
        {
            float start = 0;
            var tw = new Tweener((t, first) => { if (t == 0 && first) start = getter(); setter(start + (end - start) * t); });
            tw.duration = duration;
            start = getter();
            return Add(tw);
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in active.Where(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId)).ToList()) { t.Kill(complete); n++; }
            return n;
        }

        public static bool IsTweening(object targetOrId) =>
            active.Any(t => !t.killed && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)));

        public static int KillAll(bool complete = false)
        {
            int n = active.Count;
            foreach (Tween t in active.ToList()) t.Kill(complete);
            active.Clear();
            return n;
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            var tw = new Tweener((t, _) => onVirtualUpdate(from + (to - from) * t)) { duration = duration };
            return DOTween.Add(tw);
        }

        public static Tweener Int(int from, int to, float duration, TweenCallback<int> onVirtualUpdate)
        {
            var tw = new Tweener((t, _) => onVirtualUpdate((int)Math.Round(from + (to - from) * t))) { duration = duration };
            return DOTween.Add(tw);
        }

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var tw = new Tweener((t, _) => { }) { duration = delay, ease = Ease.Linear, ignoreTimeScale = ignoreTimeScale };
            tw.onComplete = callback;
            return DOTween.Add(tw);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>
        /// The overshoot is ignored, so the Back eases keep the fixed 1.70158 in Evaluate. DOTween
        /// uses the given overshoot for them.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; return t; }
        /// <summary>
        /// The curve is ignored and the tween runs linear. DOTween follows the AnimationCurve.
        /// </summary>
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.ease = Ease.Linear; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { t.autoKill = autoKill; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
        /// <summary>
        /// This does nothing, so end values stay absolute. In DOTween the end value would be added
        /// to the start value.
        /// </summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween => t;
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static void Complete(this Tween t) { if (!t.killed) t.Goto(t.FullDuration); }
        public static void Restart(this Tween t) { t.completed = false; t.elapsed = t.delayElapsed = 0; t.playing = true; t.Goto(0); }
        public static bool IsActive(this Tween t) => t != null && !t.killed;
        public static bool IsPlaying(this Tween t) => t != null && !t.killed && t.playing && !t.completed;
        public static IEnumerator WaitForCompletion(this Tween t) { while (t.IsActive() && !t.completed) yield return null; }
    }

    /// <summary>The component shortcuts: each tweens one property from its value when the tween starts.</summary>
    public static class ShortcutExtensions
    {
        internal static Tweener Make<TV>(object target, Func<TV> get, Action<TV> set, TV end, float duration, Func<TV, TV, float, TV> lerp)
        {
            // The start value is read when the shortcut is called, not when the tween starts after
            // its delay as in DOTween. A tween created early therefore runs from the value the
            // property had at creation.
            TV start = get();
            var tw = new Tweener((t, first) => set(lerp(start, end, t))) { duration = duration, target = target };
            tw.setStart = (value, relative) => start = relative && start is Vector3 from && value is Vector3 by ? (TV)(object)(from + by) : (TV)value;
            return DOTween.Add(tw);
        }

        private static Vector3 V3(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        private static float F(float a, float b, float t) => a + (b - a) * t;

        public static Tweener DOScale(this Transform tr, Vector3 end, float duration) => Make(tr, () => tr.localScale, v => tr.localScale = v, end, duration, V3);
        public static Tweener DOScale(this Transform tr, float end, float duration) => tr.DOScale(Vector3.one * end, duration);
        public static Tweener DOScaleX(this Transform tr, float end, float duration) =>
            Make(tr, () => tr.localScale.x, v => tr.localScale = new Vector3(v, tr.localScale.y, tr.localScale.z), end, duration, F);
        public static Tweener DOScaleZ(this Transform tr, float end, float duration) =>
            Make(tr, () => tr.localScale.z, v => tr.localScale = new Vector3(tr.localScale.x, tr.localScale.y, v), end, duration, F);

        /// <summary>Shakes the scale around its start by the punch, fading out, and ends where it began.</summary>
        public static Tweener DOPunchScale(this Transform tr, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Make(tr, () => tr.localScale, v => tr.localScale = v, tr.localScale, duration,
                (a, b, t) => a + punch * ((float)Math.Sin(t * vibrato * Math.PI) * (1 - t)));

        /// <summary>Moves to the end in the given number of hops of the given height.</summary>
        public static Tweener DOLocalJump(this Transform tr, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Make(tr, () => tr.localPosition, v => tr.localPosition = v, end, duration,
                (a, b, t) => V3(a, b, t) + Vector3.up * (jumpPower * Math.Abs((float)Math.Sin(t * numJumps * Math.PI))));

        /// <summary>
        /// The snapping argument is ignored here and in every other shortcut that takes one.
        /// DOTween rounds the values to integers when snapping is true.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform tr, float end, float duration, bool snapping = false) =>
            Make(tr, () => tr.localPosition.y, v => tr.localPosition = new Vector3(tr.localPosition.x, v, tr.localPosition.z), end, duration, F);
        public static Tweener DOMove(this Transform tr, Vector3 end, float duration, bool snapping = false) => Make(tr, () => tr.position, v => tr.position = v, end, duration, V3);
        /// <summary>Moves through the points in turn, each stretch taking an equal share of the time (any path type runs as straight lines).</summary>
        public static Tweener DOPath(this Transform tr, Vector3[] path, float duration, PathType pathType = PathType.Linear) =>
            Make(tr, () => tr.position, v => tr.position = v, path[path.Length - 1], duration, (a, b, t) =>
            {
                float along = t * (path.Length - 1);
                int from = Math.Min((int)along, path.Length - 2);
                return path.Length == 1 ? b : V3(path[from], path[from + 1], along - from);
            });
        public static Tweener DOLocalMove(this Transform tr, Vector3 end, float duration, bool snapping = false) => Make(tr, () => tr.localPosition, v => tr.localPosition = v, end, duration, V3);
        /// <summary>Shakes the camera's position around its start by the strength, fading out, and ends where it began.</summary>
        public static Tweener DOShakePosition(this Camera camera, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Transform tr = camera.transform;
            // Randomness and fadeOut are ignored: all three axes move together by the same sine
            // and always fade out. DOTween shakes in random directions and fades only when asked.
            return Make(tr, () => tr.localPosition, v => tr.localPosition = v, tr.localPosition, duration,
                (a, b, t) => a + Vector3.one * (strength * (float)Math.Sin(t * vibrato * Math.PI) * (1 - t)));
        }

        /// <summary>Shakes the rotation around its start by the strength, fading out, and ends where it began.</summary>
        public static Tweener DOShakeRotation(this Transform tr, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            Make(tr, () => tr.localEulerAngles, v => tr.localEulerAngles = v, tr.localEulerAngles, duration,
                (a, b, t) => a + strength * ((float)Math.Sin(t * vibrato * Math.PI) * (1 - t)));

        /// <summary>
        /// The mode is ignored and the Euler angles are lerped one component at a time. A turn from
        /// 350 to 10 therefore sweeps back through 340 degrees instead of taking the short
        /// 20-degree way, as DOTween's Fast mode would.
        /// </summary>
        public static Tweener DORotate(this Transform tr, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            Make(tr, () => tr.eulerAngles, v => tr.eulerAngles = v, end, duration, V3);
        public static Tweener DOAnchorPos3DY(this RectTransform rt, float end, float duration, bool snapping = false) =>
            Make(rt, () => rt.localPosition.y, v => rt.localPosition = new Vector3(rt.localPosition.x, v, rt.localPosition.z), end, duration, F);
        public static Tweener DOFade(this CanvasGroup g, float end, float duration) => Make(g, () => g.alpha, v => g.alpha = v, end, duration, F);
        public static Tweener DOFade(this UnityEngine.UI.Graphic g, float end, float duration) =>
            Make(g, () => g.color.a, v => g.color = new Color(g.color.r, g.color.g, g.color.b, v), end, duration, F);
        public static Tweener DOColor(this UnityEngine.UI.Graphic g, Color end, float duration) =>
            Make(g, () => g.color, v => g.color = v, end, duration, (a, b, t) => Color.Lerp(a, b, t));
        public static Tweener DOAnchorPos(this RectTransform rt, Vector2 end, float duration, bool snapping = false) =>
            Make(rt, () => rt.anchoredPosition, v => rt.anchoredPosition = v, end, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener DOAnchorPosX(this RectTransform rt, float end, float duration, bool snapping = false) =>
            Make(rt, () => rt.anchoredPosition.x, v => rt.anchoredPosition = new Vector2(v, rt.anchoredPosition.y), end, duration, F);
        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);

        /// <summary>The tween runs from the given value to where it was going, starting there at once if asked.</summary>
        public static Tweener From(this Tweener t, Vector3 fromValue, bool setImmediately = true, bool isRelative = false)
        {
            t.setStart?.Invoke(fromValue, isRelative);
            if (setImmediately) t.Apply(0, true);
            return t;
        }
    }
}
