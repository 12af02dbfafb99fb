/*
 * Deserialization shape for a reply that lists error messages. The top-level data object carries a
 * code, a message and a map of ErrorInfo entries keyed by string. That map binds to the JSON
 * property named countries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class ErrorMessagesRefResponse : BaseResponse
{
    /// <summary>
    /// Unlike the inner fields, data has no NullValueHandling setting. A JSON null here sets it to
    /// null, and a missing data also leaves it null, so callers must check it before reading
    /// data.code.
    /// </summary>
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }
        /// <summary>
        /// Each key comes from a property name of the JSON object under countries, and its value
        /// becomes one ErrorInfo.
        /// </summary>
        [JsonProperty(PropertyName = "countries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, ErrorInfo> countries { get; set; }
    }

    public class ErrorInfo
    {
        [JsonProperty(PropertyName = "id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int id { get; set; }

         [JsonProperty(PropertyName = "title_en", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string title_en { get; set; }

         [JsonProperty(PropertyName = "title_sys", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string title_sys { get; set; }

         /// <summary>
         /// is_error is a flag kept as an int, not a bool, so the JSON must hold a number. Because
         /// of Ignore, a JSON null leaves it at 0.
         /// </summary>
         [JsonProperty(PropertyName = "is_error", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_error { get; set; }
        
         [JsonProperty(PropertyName = "level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string level { get; set; }

        [JsonProperty(PropertyName = "translation_key", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string translation_key { get; set; }
    }
}
