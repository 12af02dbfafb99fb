// Stand-in for UnityEngine.MonoBehaviour: Unity's messages found by name on the component
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Calls Unity's messages by reflection on the script's own classes, steps its coroutines and
    /// queued Invoke calls when the engine asks, and logs any exception a message throws.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<Coroutine> coroutines = new List<Coroutine>();
        readonly List<(string method, float at, float repeat)> invokes = new List<(string, float, float)>();

        public static void print(object message) => Debug.Log(message);

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls the message method if the script declares one; an IEnumerator result runs as a coroutine.</summary>
        internal void Send(string message, bool asCoroutine = false, object arg = null)
        {
            var m = arg != null ? FindMethod(GetType(), message, 1) ?? FindMethod(GetType(), message, 0) : FindMethod(GetType(), message, 0);
            if (m == null) return;
            var result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
            if (asCoroutine && result is IEnumerator routine) StartCoroutine(routine);
        }

        static void Unwrap(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) when (e.InnerException != null) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal void OnActivated()
        {
            if (!awoken) { awoken = true; Unwrap(() => Send("Awake")); }
            if (enabled && !destroyed) Unwrap(() => Send("OnEnable"));
        }

        internal void OnDeactivated()
        {
            if (!awoken) return;
            if (enabled) Unwrap(() => Send("OnDisable"));
            StopAllCoroutines();
        }

        internal void OnDestroyed()
        {
            if (awoken) Unwrap(() => Send("OnDestroy"));
            StopAllCoroutines();
            CancelInvoke();
        }

        // Coroutines
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(routine, this);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = FindMethod(GetType(), methodName, value == null ? 0 : 1);
            // A name that matches no method throws a NullReferenceException here, where Unity logs
            // that the coroutine couldn't be started.
            return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
        }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToList()) c.Stop(); coroutines.Clear(); }

        internal void StepCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (destroyed || !gameObject.activeInHierarchy) break;
                c.Step();
                if (c.IsDone) coroutines.Remove(c);
            }
        }

        // Invoke
        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time, -1));
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        internal void RunInvokes()
        {
            if (!isActiveAndEnabled && invokes.Count == 0) return;
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.repeat >= 0) invokes.Add((i.method, Time.time + i.repeat, i.repeat));
                // A name the script does not declare is skipped silently here, where Unity logs
                // that the method couldn't be called.
                Unwrap(() => FindMethod(GetType(), i.method, 0)?.Invoke(this, null));
            }
        }
    }
}
