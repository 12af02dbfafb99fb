// Stand-in for the Unity engine's player loop: one main thread, frames run on demand.
// The Player (and the tests) call Engine.RunFrame(); web replies and other threads' work reach the
// game's code through Engine.Post; each frame begins with the work queued before it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly ConcurrentQueue<Action> mainThreadQueue = new ConcurrentQueue<Action>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static int pendingWork;

        /// <summary>Raised once a frame after Updates and coroutines (tweens hang on it).</summary>
        public static event Action OnFrame;


        internal static float Now => (float)clock.Elapsed.TotalSeconds;

        /// <summary>Counts the scenes Reset made; work begun for an earlier scene is dropped.</summary>
        public static int Generation { get; private set; }

        public static void Post(Action action)
        {
            var generation = Generation;
            mainThreadQueue.Enqueue(() => { if (generation == Generation) action(); });
        }

        /// <summary>Counts work that will come back through Post (a web request in flight).</summary>
        public static void BeginWork() => System.Threading.Interlocked.Increment(ref pendingWork);
        public static void EndWork() { if (System.Threading.Interlocked.Decrement(ref pendingWork) < 0) System.Threading.Interlocked.Exchange(ref pendingWork, 0); }

        public static void RunFrame()
        {
            Time.Advance(Now);
            // Only the work queued when the frame began: what it posts waits for the next frame, as in Unity.
            for (int n = mainThreadQueue.Count; n > 0 && mainThreadQueue.TryDequeue(out var action); n--) Guard(action);

            foreach (var b in Live())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Guard(() => b.Send("Start", true)); }
            foreach (var b in Live())
                if (b.started && b.isActiveAndEnabled) Guard(() => b.Send("Update"));
            foreach (var b in Live()) b.StepCoroutines();
            foreach (var b in Live()) b.RunInvokes();
            foreach (var b in Live())
                if (b.started && b.isActiveAndEnabled) Guard(() => b.Send("LateUpdate"));
            Guard(() => OnFrame?.Invoke());
            FlushDestroyed();
        }

        /// <summary>Runs frames for the given real time (about 60 a second).</summary>
        public static void Run(float seconds)
        {
            var end = Now + seconds;
            do { RunFrame(); System.Threading.Thread.Sleep(15); } while (Now < end);
        }

        /// <summary>Runs frames until no request is pending and the queue is empty, at most maxSeconds.</summary>
        public static void RunUntilIdle(float maxSeconds = 10)
        {
            var end = Now + maxSeconds;
            int quiet = 0;
            while (Now < end && quiet < 3)
            {
                RunFrame();
                quiet = pendingWork == 0 && mainThreadQueue.IsEmpty ? quiet + 1 : 0;
                System.Threading.Thread.Sleep(15);
            }
        }

        static List<MonoBehaviour> Live() => behaviours.Where(b => !b.destroyed).ToList();

        internal static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in batch) o.DestroyNow();
            }
        }

        /// <summary>An exception in one script does not stop the frame, as in Unity: it is logged.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Drops every object and queued work (a new scene for the next test).</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all.ToList()) go.DestroyNow();
            GameObject.all.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            while (mainThreadQueue.TryDequeue(out _)) { }
            pendingWork = 0;
            Generation++;
            OnFrame = null;
            Timer.Clear();
            Resources.Clear();
        }
    }
}
