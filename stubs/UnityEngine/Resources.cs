// Stand-in for UnityEngine.Resources: a prefab path gives a GameObject holding the component class
// named by the path's last segment (a name that is no class: the components that
// src/Resources/<name>.json lists under "_components"); other assets are blank placeholders,
// text assets come from src/Resources when a file is there. Prefabs live under an inactive
// holder, outside the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static GameObject holder;

        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            var key = type.Name + ":" + path;
            if (loaded.TryGetValue(key, out var cached) && cached) return cached;
            var asset = Make(path, type);
            loaded[key] = asset;
            return asset;
        }

        static Object Make(string path, Type type)
        {
            var name = path.Split('/').Last();
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!holder) { holder = new GameObject("[prefabs]"); holder.SetActive(false); }
                var go = new GameObject(name) { isPlaceholder = true };
                go.transform.SetParent(holder.transform, false);
                var componentType = FindType(name);
                if (componentType != null) go.AddComponent(componentType);
                else foreach (var held in SceneWiring.PrefabComponents(name)) go.AddComponent(held);
                return type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
            }
            if (type == typeof(TextAsset))
            {
                var file = new[] { ".json", ".txt", ".xml", "" }.Select(e => SceneWiring.ResourcePath(path + e)).FirstOrDefault(File.Exists);
                return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = name };
            }
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = name };
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            if (type.IsAbstract) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);

        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
        internal static void Clear() { loaded.Clear(); holder = null; }
        internal static bool InPrefab(GameObject go) => holder && go.transform.root == holder.transform;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }
    public enum LoadSceneMode { Single, Additive }

    /// <summary>The game has one scene; loading it again is left to the Player (it is not rebuilt here).</summary>
    public static class SceneManager
    {
        /// <summary>Set by the Player: what loading a scene does (it builds the first scene again).</summary>
        public static Action<string> LoadSceneHandler;
    }
}
