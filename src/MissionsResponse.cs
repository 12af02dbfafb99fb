/*
 * Holds a missions reply: data carries a code, a message and a list of missions. Each mission has
 * an id, a name, a description, a translation key, an unlock level and progress flags. Every
 * property ignores nulls, so absent or null keys read as 0 for ints and null for strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class MissionsResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    public class Mission
    {
        [JsonProperty(PropertyName = "id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int id { get; set; }
        [JsonProperty(PropertyName = "name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }
        /// <summary>
        /// available_from_level_id holds a level id as an int and becomes 0 when the key is missing
        /// or null.
        /// </summary>
        [JsonProperty(PropertyName = "available_from_level_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int available_from_level_id { get; set; }
        /// <summary>
        /// is_achieved, is_started and is_win_seen_by_user are ints rather than bools, so any
        /// nonzero test is left to callers; a missing key reads as 0, the same as an explicit 0.
        /// </summary>
        [JsonProperty(PropertyName = "is_achieved", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_achieved { get; set; }
        [JsonProperty(PropertyName = "is_started", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_started { get; set; }
        [JsonProperty(PropertyName = "description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string description { get; set; }
        [JsonProperty(PropertyName = "is_win_seen_by_user", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_win_seen_by_user { get; set; }
        [JsonProperty(PropertyName = "translation_key", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string translation_key { get; set; }
    }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }
        [JsonProperty(PropertyName = "missions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Mission> missions { get; set; }
    }
}
