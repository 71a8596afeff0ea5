// Stand-in for More Effective Coroutines (MEC): IEnumerator<float> coroutines whose yielded value is the time to
// resume at, run each frame on the engine's virtual clock; tags allow singleton runs and kills.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MEC
{
    public enum SingletonBehavior { Abort, Overwrite, Wait, AbortAndUnpause }
    public enum Segment { Update, LateUpdate, FixedUpdate }

    public struct CoroutineHandle
    {
        internal int id;
        public bool IsValid => id != 0;
        public bool IsRunning => Timing.Running(this);
    }

    public static class Timing
    {
        private class Routine
        {
            public int id;
            public IEnumerator<float> body;
            public object tag;
            public float resumeAt;
            public int resumeFrame;
            public bool done;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static int nextId = 1;
        private static bool hooked;

        public const float WaitForOneFrame = float.NegativeInfinity;
        public static float LocalTime => Time.time;
        public static float DeltaTime => Time.deltaTime;

        public static float WaitForSeconds(float seconds) => Time.time + seconds;

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine) => Run(coroutine, null);
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag) => Run(coroutine, tag);
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, GameObject gameObj) => Run(coroutine, gameObj);

        public static CoroutineHandle RunCoroutineSingleton(IEnumerator<float> coroutine, GameObject gameObj, SingletonBehavior behaviour) => Singleton(coroutine, gameObj, behaviour);
        public static CoroutineHandle RunCoroutineSingleton(IEnumerator<float> coroutine, string tag, SingletonBehavior behaviour) => Singleton(coroutine, tag, behaviour);
        public static CoroutineHandle RunCoroutineSingleton(IEnumerator<float> coroutine, int layer, SingletonBehavior behaviour) => Singleton(coroutine, layer, behaviour);

        /// <summary>Abort: a routine already running under the tag wins and the new one is dropped; Overwrite: the old one is killed.</summary>
        private static CoroutineHandle Singleton(IEnumerator<float> coroutine, object tag, SingletonBehavior behaviour)
        {
            Routine running = routines.FirstOrDefault(r => !r.done && Equals(r.tag, tag));
            if (running != null)
            {
                if (behaviour == SingletonBehavior.Abort) return new CoroutineHandle { id = running.id };
                if (behaviour == SingletonBehavior.Overwrite) KillCoroutines(tag);
            }
            return Run(coroutine, tag);
        }

        private static CoroutineHandle Run(IEnumerator<float> body, object tag)
        {
            if (!hooked) { hooked = true; Engine.AddTicker(Update); Engine.ResetHooks += () => { routines.Clear(); hooked = false; }; }
            var r = new Routine { id = nextId++, body = body, tag = tag, resumeAt = float.NegativeInfinity };
            routines.Add(r);
            Step(r);
            return new CoroutineHandle { id = r.id };
        }

        private static void Step(Routine r)
        {
            if (r.done || Time.time < r.resumeAt || Time.frameCount < r.resumeFrame) return;
            if (r.tag is GameObject go && !go) { r.done = true; return; }
            if (!r.body.MoveNext()) { r.done = true; return; }
            float next = r.body.Current;
            // A value not in the future waits one frame.
            r.resumeAt = next > Time.time ? next : float.NegativeInfinity;
            r.resumeFrame = Time.frameCount + 1;
        }

        private static void Update()
        {
            foreach (Routine r in routines.ToList()) Step(r);
            routines.RemoveAll(r => r.done);
        }

        internal static bool Running(CoroutineHandle h) => routines.Any(r => r.id == h.id && !r.done);

        public static int KillCoroutines(CoroutineHandle handle) => Kill(r => r.id == handle.id);
        public static int KillCoroutines(string tag) => Kill(r => Equals(r.tag, tag));
        public static int KillCoroutines(GameObject gameObj) => Kill(r => Equals(r.tag, gameObj));
        public static int KillCoroutines(object tag) => Kill(r => Equals(r.tag, tag));
        public static int KillCoroutines() => Kill(r => true);

        private static int Kill(System.Func<Routine, bool> match)
        {
            int n = 0;
            foreach (Routine r in routines.Where(r => !r.done && match(r))) { r.done = true; n++; }
            return n;
        }
    }
}
