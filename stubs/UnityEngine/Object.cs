// Stand-in for UnityEngine.Object: names, Instantiate (a deep copy of the hierarchy with its
// references remapped), Destroy at the end of the frame, and Unity's "destroyed equals null".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps Unity's rule that a destroyed object equals null, sends Destroy to the engine's queue
    /// at once or after a Timer delay, and copies objects for Instantiate.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        /// <summary>
        /// The runtime hash code used as this ID need not be unique, unlike Unity's instance IDs.
        /// </summary>
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) && IsNull(b)) return true;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => GetInstanceID();

        internal virtual void DestroyNow() { destroyed = true; }

        public static void Destroy(Object obj, float t = 0)
        {
            if (IsNull(obj)) return;
            if (t > 0) { Timer.After(t, () => Destroy(obj)); return; }
            if (!Engine.destroyQueue.Contains(obj)) Engine.destroyQueue.Add(obj);
        }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
        {
            // allowDestroyingAssets is ignored, so any object is destroyed, whereas Unity refuses
            // to destroy an asset unless it is true.
            if (!IsNull(obj)) obj.DestroyNow();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);
        /// <summary>
        /// The rotation is ignored here and below, unlike Unity, which applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Place((T)Clone(original, null), position);
        public static Object Instantiate(Object original) => Clone(original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Place(Clone(original, null), position);

        static T Place<T>(T o, Vector3 position) where T : Object
        {
            var t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null) t.position = position;
            return o;
        }

        static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return GameObject.CloneTree(go, parent);
            if (original is Component c)
            {
                var clone = GameObject.CloneTree(c.gameObject, parent);
                var index = Array.IndexOf(c.gameObject.GetComponents<Component>(), c);
                return clone.GetComponents<Component>()[index];
            }
            var copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            if (type == typeof(GameObject)) return GameObject.all.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
            return GameObject.all.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToArray();
        }
    }

    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }

    /// <summary>Delayed actions on the main thread, checked every frame.</summary>
    internal static class Timer
    {
        static readonly List<(float at, Action action)> pending = new List<(float, Action)>();
        static bool hooked;
        public static void After(float seconds, Action action)
        {
            pending.Add((Time.time + seconds, action));
            if (!hooked) { hooked = true; Engine.OnFrame += Tick; }
        }
        static void Tick()
        {
            var due = pending.Where(p => p.at <= Time.time).ToList();
            foreach (var d in due) { pending.Remove(d); d.action(); }
        }
        internal static void Clear() { pending.Clear(); hooked = false; }
    }
}
