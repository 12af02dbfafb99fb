// Stand-in for UnityEngine.JsonUtility: Unity's serializer writes the fields Unity serializes
// (public or [SerializeField]) of an object; a collection at the top level is not an object to it
// and comes out as "{}".
using System.Collections;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null || obj is IEnumerable || obj.GetType().IsPrimitive) return obj == null ? "" : "{}";
            var node = new JsonObject();
            foreach (var f in SceneWiring.SerializedFields(obj.GetType()))
                node[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, Options);
            return node.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var doc = JsonDocument.Parse(json);
            foreach (var f in SceneWiring.SerializedFields(objectToOverwrite.GetType()))
                if (doc.RootElement.TryGetProperty(f.Name, out var v)) f.SetValue(objectToOverwrite, v.Deserialize(f.FieldType, Options));
        }
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
    }
}
