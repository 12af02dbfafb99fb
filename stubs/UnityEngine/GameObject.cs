// Stand-in for UnityEngine.GameObject: active state, components, messages on activation, and
// the scene's placeholders (see SceneWiring): a placeholder asked for a component it lacks adds it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool activeSelfValue = true;

        /// <summary>Made by the stand-in for an object the scene held: it adds what it is asked for.</summary>
        public bool isPlaceholder { get; internal set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            // Every object gets a RectTransform as its Transform here, whereas Unity gives a plain
            // Transform to objects made this way.
            this.components.Add(new RectTransform { gameObject = this });
            foreach (var t in components) AddComponent(t);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            var before = Descendants().Where(g => g.activeInHierarchy).ToList();
            activeSelfValue = value;
            if (value)
                foreach (var g in Descendants().Where(g => g.activeInHierarchy && !before.Contains(g)).ToList()) g.Activated();
            else
                foreach (var g in before) g.Deactivated();
        }

        internal IEnumerable<GameObject> Descendants()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var d in child.gameObject.Descendants()) yield return d;
        }

        internal void Activated()
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) c.OnActivated();
        }
        internal void Deactivated()
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) c.OnDeactivated();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
            SceneWiring.Deferred(() =>
            {
                SceneWiring.Wire(c);
                if (c is MonoBehaviour m && activeInHierarchy) SceneWiring.Activate(m);
            });
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            var found = components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
            // A scene's control is of one kind: a placeholder holding a Button is not given a Toggle.
            var otherControl = typeof(UI.Selectable).IsAssignableFrom(type) && components.Any(c => !c.destroyed && c is UI.Selectable);
            if (found == null && isPlaceholder && !otherControl && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                found = AddComponent(type);
            return found;
        }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Descendants().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.components.FirstOrDefault(x => !x.destroyed && x is T);
                if (c != null) return (T)(object)c;
            }
            return default;
        }
        /// <summary>
        /// includeInactive is ignored here, so components on inactive objects are always returned,
        /// whereas Unity skips them unless it is true; GetComponentInParent above likewise checks
        /// no active state, while Unity's default skips inactive objects.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored here, so nothing is logged when no component has the
            // method, whereas Unity with RequireReceiver logs an error in that case.
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) c.Send(methodName, false, value);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            var wasActive = activeInHierarchy;
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
            if (wasActive) Deactivated();
            destroyed = true;
            foreach (var c in components.Skip(1).ToList()) c.DestroyNow();
            transform.destroyed = true;
            transform.parentValue?.children.Remove(transform);
            transform.parentValue = null;
            all.Remove(this);
        }

        /// <summary>Instantiate: a copy of the whole tree; references inside it point at the copies.</summary>
        internal static GameObject CloneTree(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var clone = CopyShape(original, map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component oc && !(oc is Transform))
                    SceneWiring.CopyFields(oc, (Component)pair.Value, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Transform ot) ((Transform)pair.Value).CopyValues(ot);
            if (parent != null) clone.transform.SetParent(parent, false);
            SceneWiring.Deferred(() =>
            {
                foreach (var c in clone.Descendants().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                {
                    SceneWiring.Wire(c);
                    if (c.gameObject.activeInHierarchy) SceneWiring.Activate(c);
                }
            });
            return clone;
        }

        static GameObject CopyShape(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { isPlaceholder = original.isPlaceholder, tag = original.tag, layer = original.layer };
            copy.activeSelfValue = original.activeSelfValue;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Skip(1).Where(c => !c.destroyed))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                if (cc is MonoBehaviour mb) Engine.behaviours.Add(mb);
                map[c] = cc;
            }
            foreach (var child in original.transform.children)
            {
                var childCopy = CopyShape(child.gameObject, map);
                childCopy.transform.parentValue = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
