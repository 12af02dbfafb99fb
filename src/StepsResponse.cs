/*
 * Holds a mission steps reply: data carries a code, a message and a list of steps. Each step has
 * an id, a name, a step type and type value, xp and sm amounts, progress flags, a translation key
 * and a building name. Every property ignores nulls, so a null or missing key yields 0 or null
 * instead of an error.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class StepsResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    public class MissionStep
    {
        [JsonProperty(PropertyName = "id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int id { get; set; }
        [JsonProperty(PropertyName = "name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }
        /// <summary>
        /// step_type_id and step_type_value are stored side by side as plain ints, and no link
        /// between them is enforced here.
        /// </summary>
        [JsonProperty(PropertyName = "step_type_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int step_type_id { get; set; }
        [JsonProperty(PropertyName = "step_type_value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int step_type_value { get; set; }
        /// <summary>
        /// xp and sm are ints that read as 0 when absent, so a step without these keys looks the
        /// same as one with explicit zeros.
        /// </summary>
        [JsonProperty(PropertyName = "xp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int xp { get; set; }
        [JsonProperty(PropertyName = "sm", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int sm { get; set; }
        /// <summary>
        /// is_achieved and is_win_seen_by_user work like the mission flags: they are ints, and an
        /// absent key reads as 0.
        /// </summary>
        [JsonProperty(PropertyName = "is_achieved", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_achieved { get; set; }
        [JsonProperty(PropertyName = "is_win_seen_by_user", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_win_seen_by_user { get; set; }
        [JsonProperty(PropertyName = "translation_key", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string translation_key { get; set; }
        [JsonProperty(PropertyName = "building_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string building_name { get; set; }
    }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }
        [JsonProperty(PropertyName = "missionSteps", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<MissionStep> missionSteps { get; set; }
    }
}
