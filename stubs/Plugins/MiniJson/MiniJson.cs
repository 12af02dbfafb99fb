// Stand-in for Unity IAP's MiniJson (UnityEngine.Purchasing.MiniJson): JSON text to and from plain
// objects (Dictionary<string, object>, List<object>, string, long, double, bool, null), read with
// Newtonsoft.Json. Text that is not JSON decodes to null, as MiniJson's does.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing
{
    public static class MiniJson
    {
        public static object JsonDecode(string json)
        {
            if (string.IsNullOrEmpty(json)) return null;
            try { return Plain(JToken.Parse(json)); }
            catch (JsonException) { return null; }
        }

        static object Plain(JToken token)
        {
            switch (token)
            {
                case JObject o: return o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JArray a: return a.Select(Plain).ToList();
                case JValue v: return v.Type == JTokenType.Integer ? System.Convert.ToInt64(v.Value) : v.Type == JTokenType.Float ? System.Convert.ToDouble(v.Value) : v.Value;
                default: return null;
            }
        }
    }
}
