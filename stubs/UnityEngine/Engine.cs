// Stand-in for Unity's player loop: lifecycle messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy) in [DefaultExecutionOrder] order, coroutines, deferred Destroy, on a virtual clock driven by Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<Component> awakened = new HashSet<Component>();
        private static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<Component> pendingAwake = new List<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<(Object obj, float time)> delayedDestroy = new List<(Object, float)>();
        private static readonly List<Action> tickers = new List<Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int deferDepth;
        private static bool needsSort;

        /// <summary>The frame length Run uses.</summary>
        public const float FrameTime = 0.02f;

        internal static Scene SceneForNewObjects => SceneManager.LoadingScene ?? SceneManager.GetActiveScene();
        internal static bool CreatingAssets { get; private set; }

        /// <summary>Objects made inside this call are prefabs: they are cloned by Instantiate and never run.</summary>
        public static T CreateAsset<T>(Func<T> make)
        {
            bool before = CreatingAssets;
            CreatingAssets = true;
            try { return make(); }
            finally { CreatingAssets = before; }
        }

        /// <summary>Runs a block whose new components wake together when it ends, as a loaded scene's do.</summary>
        public static void Deferred(Action build)
        {
            deferDepth++;
            try { build(); }
            finally
            {
                deferDepth--;
                if (deferDepth == 0) FlushAwake();
            }
        }

        private static void FlushAwake()
        {
            while (pendingAwake.Count > 0)
            {
                List<Component> batch = pendingAwake.OrderBy(c => OrderOf(c.GetType())).ToList();
                pendingAwake.Clear();
                foreach (Component c in batch)
                    if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
            }
        }

        public static void AddTicker(Action tick) { if (!tickers.Contains(tick)) tickers.Add(tick); }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !g.isAsset).ToList();

        internal static void Register(GameObject go) => objects.Add(go);

        internal static int OrderOf(Type t) => t.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.isAsset) return;
            if (deferDepth > 0) pendingAwake.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(c);
        }

        private static void Wake(Component c)
        {
            if (!awakened.Add(c)) return;
            if (c is MonoBehaviour mb) { live.Add(mb); needsSort = true; }
            Send(c, "Awake", null);
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Enable(b);
        }

        private static void Enable(Behaviour b)
        {
            Send(b, "OnEnable", null);
            if (b is MonoBehaviour mb && !started.Contains(mb) && !pendingStart.Contains(mb)) pendingStart.Add(mb);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (b.gameObject == null || b.gameObject.isAsset || !awakened.Contains(b) || !b.gameObject.activeInHierarchy) return;
            if (value) Enable(b);
            else Send(b, "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (go.isAsset) return;
            foreach (Component c in go.components.ToList())
            {
                if (active)
                {
                    if (!awakened.Contains(c))
                    {
                        if (deferDepth > 0) { if (!pendingAwake.Contains(c)) pendingAwake.Add(c); }
                        else Wake(c);
                    }
                    else if (c is Behaviour b && b.enabled) Enable(b);
                }
                else
                {
                    if (awakened.Contains(c) && c is Behaviour b && b.enabled) Send(b, "OnDisable", null);
                    if (c is MonoBehaviour mb) StopAllCoroutines(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }
        internal static void DestroyLater(Object obj, float t) => delayedDestroy.Add((obj, Time.time + t));

        /// <summary>
        /// Given a Transform, this stub destroys its whole GameObject. Unity refuses to destroy a
        /// Transform component, logs an error and leaves the object in place.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c, go.activeInHierarchy);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (awakened.Contains(c))
            {
                if (active && c is Behaviour b && b.enabled) Send(c, "OnDisable", null);
                Send(c, "OnDestroy", null);
                awakened.Remove(c);
            }
            if (c is MonoBehaviour mb)
            {
                StopAllCoroutines(mb);
                live.Remove(mb);
                pendingStart.Remove(mb);
                started.Remove(mb);
            }
            pendingAwake.Remove(c);
            c.destroyed = true;
        }

        /// <summary>Calls the most derived method of that name, as Unity sends a message.</summary>
        public static object Send(object target, string method, object arg)
        {
            MethodInfo m = Find(target.GetType(), method);
            if (m == null) return null;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                object result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) return mb.StartCoroutine(e);
                return result;
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Sends a message to every live component, as Unity does for application events.</summary>
        public static void Broadcast(string method, object arg)
        {
            foreach (MonoBehaviour mb in live.ToList())
                if (!mb.destroyed) Send(mb, method, arg);
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame(float dt = FrameTime)
        {
            // Frame never sends FixedUpdate. A coroutine that yields WaitForFixedUpdate falls to
            // the default case in Step and resumes on the next frame. Unity's loop runs
            // FixedUpdate on its own fixed timestep before Update and resumes such coroutines
            // after it.
            Time.Advance(dt);
            SceneManager.ProcessPending();
            if (needsSort)
            {
                List<MonoBehaviour> sorted = live.OrderBy(m => OrderOf(m.GetType())).ToList();
                live.Clear();
                live.AddRange(sorted);
                needsSort = false;
            }

            List<MonoBehaviour> starting = pendingStart.OrderBy(m => OrderOf(m.GetType())).ToList();
            pendingStart.Clear();
            foreach (MonoBehaviour mb in starting)
            {
                if (mb.destroyed || started.Contains(mb)) continue;
                if (!mb.isActiveAndEnabled) { pendingStart.Add(mb); continue; }
                started.Add(mb);
                Send(mb, "Start", null);
            }

            foreach (MonoBehaviour mb in live.ToList())
                if (!mb.destroyed && started.Contains(mb) && mb.isActiveAndEnabled) Send(mb, "Update", null);

            foreach (Coroutine c in coroutines.ToList()) Step(c, false);
            foreach (Action tick in tickers.ToList()) tick();

            foreach (MonoBehaviour mb in live.ToList())
                if (!mb.destroyed && started.Contains(mb) && mb.isActiveAndEnabled) Send(mb, "LateUpdate", null);

            foreach (Coroutine c in coroutines.ToList()) Step(c, true);

            foreach ((Object obj, float time) d in delayedDestroy.ToList())
                if (Time.time >= d.time) { delayedDestroy.Remove(d); QueueDestroy(d.obj); }
            List<Object> doomed = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object o in doomed) DestroyNow(o);
        }

        /// <summary>Runs frames until the virtual clock has moved by the given seconds.</summary>
        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameTime / 2;
            do Frame(); while (Time.unscaledTime < end);
        }

        /// <summary>Destroys every object and clears the engine, the clock, the scenes and the tween stand-ins.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            awakened.Clear(); live.Clear(); pendingStart.Clear(); started.Clear(); pendingAwake.Clear();
            coroutines.Clear(); destroyQueue.Clear(); delayedDestroy.Clear();
            tickers.Clear();
            ResetHooks?.Invoke();
            ResetHooks = null;
            Time.Reset();
            SceneManager.Reset();
            PlayerPrefs.Reload();
            Resources.Reset();
        }

        /// <summary>Stand-in statics that must be cleared by Reset register here.</summary>
        public static event Action ResetHooks;

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c, false);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c == null) return;
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && c.stack.Contains(routine)).ToList()) StopCoroutine(c);
        }

        internal static void StopCoroutine(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner) && c.methodName == methodName).ToList()) StopCoroutine(c);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList()) StopCoroutine(c);
        }

        private static bool Waiting(Coroutine c, bool endOfFrame)
        {
            switch (c.wait)
            {
                case null: return false;
                case WaitForEndOfFrame _: return !endOfFrame;
                case WaitForSeconds w: return Time.time < c.resumeAt;
                case WaitForSecondsRealtime w: return Time.realtimeSinceStartup < c.resumeAt;
                case CustomYieldInstruction y: return y.keepWaiting;
                case Coroutine other: return !other.done;
                case AsyncOperation op: return !op.isDone;
                default: return Time.frameCount <= c.yieldFrame;
            }
        }

        private static void Step(Coroutine c, bool endOfFrame)
        {
            if (c.done) return;
            if (endOfFrame && !(c.wait is WaitForEndOfFrame)) return;
            if (Waiting(c, endOfFrame)) return;
            c.wait = null;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    StopCoroutine(c);
                    return;
                }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { StopCoroutine(c); return; }
                    continue;
                }
                object current = top.Current;
                c.yieldFrame = Time.frameCount;
                switch (current)
                {
                    case null:
                        c.wait = NextFrame;
                        return;
                    case WaitForSeconds w:
                        c.wait = w; c.resumeAt = Time.time + w.seconds;
                        return;
                    case WaitForSecondsRealtime w:
                        c.wait = w; c.resumeAt = Time.realtimeSinceStartup + w.waitTime;
                        return;
                    case WaitForEndOfFrame w:
                        c.wait = w;
                        if (endOfFrame) c.wait = NextFrame;
                        return;
                    case CustomYieldInstruction y:
                        // Checked from the next frame on, so a loop over an already-true wait
                        // cannot spin within one frame.
                        c.wait = y;
                        return;
                    case Coroutine other:
                        if (other.done) continue;
                        c.wait = other;
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        c.wait = op;
                        return;
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    default:
                        c.wait = NextFrame;
                        return;
                }
            }
        }

        private static readonly object NextFrame = new object();

        internal static IEnumerator InvokeLater(MonoBehaviour target, string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(target, methodName, null);
        }

        #endregion
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
        internal string methodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        private float? end;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                end ??= Time.realtimeSinceStartup + waitTime;
                return Time.realtimeSinceStartup < end;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Complete()
        {
            isDone = true;
            progress = 1;
            completed?.Invoke(this);
        }
    }

    /// <summary>The virtual clock: it moves only when Engine.Frame runs.</summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This is the virtual unscaled clock, so it moves only when Frame runs, and
        /// WaitForSecondsRealtime counts frames run rather than wall time. In Unity it is real
        /// elapsed time, which keeps running between frames.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        /// <summary>
        /// This returns the same value as Time.time. Unity's counts from the last scene load, so it
        /// differs from Time.time once a scene has loaded after startup.
        /// </summary>
        public static float timeSinceLevelLoad => time;
        /// <summary>
        /// No smoothing is done here; it is the last deltaTime. Unity's value is smoothed over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        /// <summary>
        /// Frame never reads this value, and fixedTime below simply follows Time.time. In Unity,
        /// fixedTime moves in steps of fixedDeltaTime as FixedUpdate runs.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => time;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }
}
