// Stand-in for Unity's coroutines and yield instructions: a coroutine steps once a frame while
// the thing it yielded (null, WaitForSeconds, a web request, a nested routine) is still waiting.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        readonly MonoBehaviour owner;
        internal IEnumerator Routine { get; }
        internal bool IsDone { get; private set; }

        internal Coroutine(IEnumerator routine, MonoBehaviour owner)
        {
            Routine = routine;
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop() { IsDone = true; stack.Clear(); }

        static bool Waiting(object w)
        {
            switch (w)
            {
                case null: return false;
                case WaitForSeconds s: return Time.time < s.until;
                case WaitForSecondsRealtime r: return Time.realtimeSinceStartup < r.until;
                case CustomYieldInstruction c: return c.keepWaiting;
                case AsyncOperation a: return !a.isDone;
                case Coroutine c: return !c.IsDone;
                default: return false;
            }
        }

        internal void Step()
        {
            if (IsDone || Waiting(waitingOn)) return;
            waitingOn = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!moved) { stack.Pop(); continue; }
                var current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                // The deadline is set only the first time an instance is yielded, so yielding the
                // same WaitForSeconds again does not wait, unlike Unity, where a cached instance
                // waits its full time on each yield.
                if (current is WaitForSeconds s && !s.started) { s.started = true; s.until = Time.time + s.seconds; }
                if (current is WaitForSecondsRealtime r && !r.started) { r.started = true; r.until = Time.realtimeSinceStartup + r.seconds; }
                waitingOn = current ?? new object();
                return;
            }
            IsDone = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds; internal float until; internal bool started;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal readonly float seconds; internal float until; internal bool started;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }
    /// <summary>
    /// Both fall to the default case of Waiting and resume at the next frame's coroutine step here,
    /// whereas Unity resumes WaitForEndOfFrame later in the same frame and WaitForFixedUpdate after
    /// the next physics step.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        bool done;
        public bool isDone => done;
        public event Action<AsyncOperation> completed;
        internal void Complete() { done = true; completed?.Invoke(this); }
    }
}
