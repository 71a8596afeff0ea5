// Stand-in for More Effective Coroutines (MEC): IEnumerator<float> coroutines whose yielded value is the time to
// resume at, run each frame on the engine's virtual clock; a tag allows singleton runs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MEC
{
    public enum SingletonBehavior { Abort }

    public struct CoroutineHandle
    {
        internal int id;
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

        public static float WaitForSeconds(float seconds) => Time.time + seconds;

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine) => Run(coroutine, null);
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, GameObject gameObj) => Run(coroutine, gameObj);

        public static CoroutineHandle RunCoroutineSingleton(IEnumerator<float> coroutine, GameObject gameObj, SingletonBehavior behaviour) => Singleton(coroutine, gameObj);
        public static CoroutineHandle RunCoroutineSingleton(IEnumerator<float> coroutine, int layer, SingletonBehavior behaviour) => Singleton(coroutine, layer);

        /// <summary>Abort: a routine already running under the tag wins and the new one is dropped.</summary>
        private static CoroutineHandle Singleton(IEnumerator<float> coroutine, object tag)
        {
            Routine running = routines.FirstOrDefault(r => !r.done && Equals(r.tag, tag));
            return running != null ? new CoroutineHandle { id = running.id } : Run(coroutine, tag);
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
            // An exception from the body is not caught here, unlike MEC, which logs it and ends
            // that coroutine.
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
    }
}
