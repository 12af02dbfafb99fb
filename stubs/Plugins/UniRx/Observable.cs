// Stand-in for UniRx (Reactive Extensions for Unity): the operators the game calls (WhenAll,
// Interval, Timer, ObserveOnMainThread, AsUnitObservable, Subscribe) handed on to System.Reactive.
// Time-based operators and ObserveOnMainThread run on MainThreadScheduler, which delivers on the
// game's main thread (the frame loop), as UniRx's MainThreadDispatcher does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    /// <summary>The empty value of a notification that carries nothing.</summary>
    [Serializable]
    public struct Unit : IEquatable<Unit>
    {
        public static Unit Default => default;
        public bool Equals(Unit other) => true;
        public override bool Equals(object obj) => obj is Unit;
        public override int GetHashCode() => 0;
        public override string ToString() => "()";
    }

    public static class Observable
    {
        /// <summary>Emits one array with the last value of every source, in source order, once all completed.</summary>
        public static IObservable<T[]> WhenAll<T>(params IObservable<T>[] sources)
        {
            if (sources.Length == 0) return Rx.Return(new T[0]);
            return Rx.Select(Rx.Zip(sources.Select(s => Rx.LastOrDefaultAsync(s))), values => values.ToArray());
        }

        public static IObservable<long> Interval(TimeSpan period) => Rx.Interval(period, MainThreadScheduler.Instance);
        public static IObservable<long> Timer(TimeSpan dueTime) => Rx.Timer(dueTime, MainThreadScheduler.Instance);

        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source) => Rx.ObserveOn(source, MainThreadScheduler.Instance);
        public static IObservable<Unit> AsUnitObservable<T>(this IObservable<T> source) => Rx.Select(source, _ => Unit.Default);
    }

    /// <summary>UniRx's Subscribe overloads; without an onError an error is thrown where it is raised, as in UniRx.</summary>
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => System.ObservableExtensions.Subscribe(source, onNext);
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError) => System.ObservableExtensions.Subscribe(source, onNext, onError);

    }

    /// <summary>
    /// Runs scheduled work on the main thread: at once-due work is queued through Engine.Post, timed
    /// work is checked once a frame (Engine.OnFrame) against the engine's real-time clock.
    /// </summary>
    public sealed class MainThreadScheduler : LocalScheduler
    {
        public static readonly MainThreadScheduler Instance = new MainThreadScheduler();
        readonly List<(float due, Action run)> timed = new List<(float, Action)>();

        public override IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            var cancel = new BooleanDisposable();
            var work = new SingleAssignmentDisposable();
            var generation = Engine.Generation;
            void Run() { if (!cancel.IsDisposed && generation == Engine.Generation) work.Disposable = action(this, state); }

            var wait = Scheduler.Normalize(dueTime);
            if (wait == TimeSpan.Zero) Engine.Post(Run);
            else
            {
                lock (timed) timed.Add((Time.realtimeSinceStartup + (float)wait.TotalSeconds, Run));
                // Hooked again on every call: Engine.Reset drops the frame's listeners.
                Engine.OnFrame -= Tick;
                Engine.OnFrame += Tick;
            }
            return new CompositeDisposable(cancel, work);
        }

        void Tick()
        {
            List<(float due, Action run)> due;
            var now = Time.realtimeSinceStartup;
            lock (timed)
            {
                due = timed.Where(t => t.due <= now).OrderBy(t => t.due).ToList();
                foreach (var d in due) timed.Remove(d);
            }
            foreach (var d in due)
            {
                try { d.run(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
