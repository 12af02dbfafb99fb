// Stand-in for what Unity's scenes and prefabs held (the scenes are not written): when the
// stand-in makes a component, every null field Unity would serialize gets an object, as the
// scene would have given it (see README, "Scene values"):
// - a component type: the ancestor's component of that type if there is one, else the scene's
//   singleton of that type (a class with a static Instance) if the scene holds one (outside a
//   prefab, one the scene has not made yet stays null), else a child
//   GameObject named after the field holding a new component of that type, wired the same way;
// - GameObject / Transform: a child GameObject named after the field; a field named "...Prefab"
//   holds a prefab outside the scene (Resources' prefab holder) instead;
// - an asset (Sprite, Texture, Font, ...): a blank placeholder;
// - lists and arrays: empty; strings: ""; [Serializable] classes: a new instance.
// Values that no rule gives come from src/Resources/<TypeName>.json, read when the object is made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class SceneWiring
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        && !f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute)))
                        yield return f;
        }

        static int depth;
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();

        /// <summary>
        /// As when Unity loads a scene or a prefab: the whole tree is made and wired first, then
        /// Awake and OnEnable run, parents before children.
        /// </summary>
        public static void Deferred(Action make)
        {
            depth++;
            try { make(); }
            finally { depth--; }
            if (depth > 0) return;
            var batch = pending.OrderBy(Depth).ToList();
            pending.Clear();
            foreach (var m in batch)
                if (!m.destroyed && m.gameObject.activeInHierarchy) m.OnActivated();
        }

        public static void Activate(MonoBehaviour m)
        {
            if (depth > 0) pending.Add(m);
            else m.OnActivated();
        }

        static int Depth(Component c)
        {
            int d = 0;
            for (var t = c.transform.parent; t != null; t = t.parent) d++;
            return d;
        }

        public static void Wire(Component c)
        {
            if (c is Transform) return;
            Populate(c, c.GetType().Name);
            WireObject(c, c.GetType(), c.gameObject, 0);
        }

        static void WireObject(object target, Type type, GameObject owner, int depth)
        {
            foreach (var f in SerializedFields(type))
            {
                if (f.GetValue(target) is object existing && !(existing is Object o && !o)) continue;
                if (f.IsDefined(typeof(HideInInspector))) continue;
                var value = Make(f.FieldType, f.Name, owner, depth);
                if (value != null) f.SetValue(target, value);
            }
        }

        static object Make(Type t, string fieldName, GameObject owner, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (fieldName.EndsWith("Prefab", StringComparison.OrdinalIgnoreCase) && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && !t.IsAbstract)
            {
                // A prefab field holds an asset outside the scene, not a scene object.
                var prefab = Resources.Load<GameObject>(owner.name + "/" + fieldName);
                return t == typeof(GameObject) ? prefab : t == typeof(Transform) || t == typeof(RectTransform) ? prefab.transform : prefab.GetComponent(t);
            }
            if (t == typeof(GameObject)) return ChildNamed(owner, fieldName);
            if (t == typeof(Transform) || t == typeof(RectTransform)) return Child(owner, fieldName).transform;
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t.IsInterface) return null;
                for (var a = owner.transform; a != null; a = a.parent)
                {
                    var found = a.gameObject.components.FirstOrDefault(x => !x.destroyed && t.IsInstanceOfType(x));
                    if (found != null) return found;
                }
                if (IsSingleton(t))
                {
                    var held = GameObject.all.Where(g => !g.destroyed).SelectMany(g => g.components).FirstOrDefault(x => !x.destroyed && t.IsInstanceOfType(x));
                    // A prefab holds its own (a screen's widget); the scene's roots wait for theirs.
                    if (held != null || !Resources.InPrefab(owner)) return held;
                }
                if (depth > 12) return null;
                return Child(owner, fieldName).AddComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract) return null;
                var asset = t == typeof(Texture2D) ? new Texture2D(2, 2) : t == typeof(Material) ? new Material((Shader)null)
                    : (Object)Activator.CreateInstance(t, true);
                asset.name = fieldName;
                return asset;
            }
            if (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute)) && !typeof(Delegate).IsAssignableFrom(t)
                && t.GetConstructor(Type.EmptyTypes) != null && depth < 6 && t.Namespace == null)
            {
                var o = Activator.CreateInstance(t);
                WireObject(o, t, owner, depth + 1);
                return o;
            }
            return null;
        }

        static bool IsSingleton(Type t) =>
            t.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy) != null
            || t.GetField("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy) != null;

        static GameObject Child(GameObject owner, string name)
        {
            var go = new GameObject(name) { isPlaceholder = true };
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        /// <summary>Instantiate: copies what Unity would copy, pointing references inside the copied tree at the copies.</summary>
        public static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return v;
                case Array a:
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                    return copy;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(CopyValue(x, map));
                    return list;
            }
            var t = v.GetType();
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null && t.Namespace == null)
            {
                var o = Activator.CreateInstance(t);
                CopyFields(v, o, map);
                return o;
            }
            return v;
        }

        // Scene values kept as data: src/Resources/<TypeName>.json, an object of field values. Enums
        // by name; a component or GameObject as a string is the prefab at that Resources path; a
        // GameObject field takes the owner's child of its name when there is one, and as an object
        // {"name": "a/b"} the owner's child at that path; a component as an
        // object is the owner's child of that "name" holding it, with
        // the object's other fields; "_children" names child objects and the components they hold
        // (a type name, or {"Type": {field values}}); "_type" gives the class of a component
        // object whose field type is abstract;
        // "_active": false leaves the object inactive, as the scene saved it.
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true, PropertyNameCaseInsensitive = true,
            Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter(), new ComponentConverter() }
        };
        [ThreadStatic] static GameObject populating;

        internal static string ResourcePath(string relative) => Path.Combine(AppContext.BaseDirectory, "Resources", relative);

        /// <summary>A prefab named by no class: the component types its file lists under "_components".</summary>
        internal static IEnumerable<Type> PrefabComponents(string prefabName)
        {
            var path = ResourcePath(prefabName + ".json");
            if (!File.Exists(path)) return new Type[0];
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            return doc.RootElement.TryGetProperty("_components", out var held)
                ? held.EnumerateArray().Select(t => Resources.FindType(t.GetString())).Where(t => t != null).ToList() : new List<Type>();
        }

        static void Populate(object target, string typeName)
        {
            var path = ResourcePath(typeName + ".json");
            if (!File.Exists(path)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            Apply((Component)target, doc.RootElement);
        }

        static void Apply(Component target, JsonElement values)
        {
            var saved = populating;
            populating = target.gameObject;
            try
            {
                foreach (var p in values.EnumerateObject())
                {
                    if (p.Name == "_active")
                    {
                        target.gameObject.SetActive(p.Value.GetBoolean());
                        continue;
                    }
                    if (p.Name == "_children")
                    {
                        foreach (var child in p.Value.EnumerateObject())
                            foreach (var held in child.Value.EnumerateArray())
                                if (held.ValueKind == JsonValueKind.String)
                                    ChildNamed(target.gameObject, child.Name).GetComponent(Resources.FindType(held.GetString()));
                                else
                                    foreach (var typed in held.EnumerateObject())
                                        Apply(ChildNamed(target.gameObject, child.Name).GetComponent(Resources.FindType(typed.Name)), typed.Value);
                        continue;
                    }
                    var f = SerializedFields(target.GetType()).FirstOrDefault(x => x.Name == p.Name);
                    if (f != null && f.FieldType == typeof(GameObject) && p.Value.ValueKind == JsonValueKind.Object)
                    {
                        var child = ChildNamed(target.gameObject, p.Value.GetProperty("name").GetString());
                        if (p.Value.TryGetProperty("_active", out var active)) child.SetActive(active.GetBoolean());
                        f.SetValue(target, child);
                        continue;
                    }
                    if (f != null) f.SetValue(target, f.FieldType == typeof(GameObject) && p.Value.ValueKind == JsonValueKind.String
                        ? Resources.Load<GameObject>(p.Value.GetString()) : p.Value.Deserialize(f.FieldType, options));
                }
            }
            finally { populating = saved; }
        }

        /// <summary>The child at that path ("a/b"; a copy made by Instantiate is kept), else new placeholders along it.</summary>
        static GameObject ChildNamed(GameObject owner, string name)
        {
            foreach (var part in name.Split('/')) owner = owner.transform.Find(part)?.gameObject ?? Child(owner, part);
            return owner;
        }

        sealed class ComponentConverter : System.Text.Json.Serialization.JsonConverterFactory
        {
            public override bool CanConvert(Type t) => typeof(Component).IsAssignableFrom(t);
            public override System.Text.Json.Serialization.JsonConverter CreateConverter(Type t, JsonSerializerOptions o) =>
                (System.Text.Json.Serialization.JsonConverter)Activator.CreateInstance(typeof(Of<>).MakeGenericType(t));

            sealed class Of<T> : System.Text.Json.Serialization.JsonConverter<T> where T : Component
            {
                public override T Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions o)
                {
                    // A string is a prefab's Resources path (a prefab field holds an asset, not a scene object).
                    if (reader.TokenType == JsonTokenType.String) return Resources.Load<T>(reader.GetString());
                    using var doc = JsonDocument.ParseValue(ref reader);
                    var name = doc.RootElement.TryGetProperty("name", out var n) ? n.GetString() : typeof(T).Name;
                    // "_type" names the component's class where the field's type is abstract (a Graphic).
                    var held = doc.RootElement.TryGetProperty("_type", out var k) ? Resources.FindType(k.GetString()) : typeof(T);
                    var component = (T)ChildNamed(populating, name).GetComponent(held);
                    Apply(component, doc.RootElement);
                    return component;
                }
                public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions o) => throw new NotSupportedException();
            }
        }
    }
}
