/*
 * Maps an achievements response in which data carries a code, a message and a list of Achievement
 * entries read from the "achievements" array. Each entry holds ids, image links for a normal and a
 * covered state, display text with translation keys, reward amounts, and a threshold and flags
 * stored as ints. All properties are optional and ignore JSON nulls, so missing integers read as 0
 * and missing strings and objects read as null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class GetAchivementsResponse : BaseResponse
{
    /// <summary>
    /// data is null when the JSON lacks "data" or sets it to null, so check it before reading
    /// data.achievements.
    /// </summary>
    [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    public class Achievement
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int id { get; set; }

        [JsonProperty("content_item_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int content_item_id { get; set; }

        [JsonProperty("url", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string url { get; set; }

        [JsonProperty("thumb_url", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string thumb_url { get; set; }

        [JsonProperty("covered_content_item_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int covered_content_item_id { get; set; }

        [JsonProperty("covered_url", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string covered_url { get; set; }

        [JsonProperty("covered_thumb_url", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string covered_thumb_url { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }

        [JsonProperty("achievement_type_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int achievement_type_id { get; set; }

        [JsonProperty("threshold", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int threshold { get; set; }

        /// <summary>
        /// is_active is an int, not a bool, so callers compare its number, and a missing key reads
        /// as 0.
        /// </summary>
        [JsonProperty("is_active", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_active { get; set; }

        [JsonProperty("achievement_type_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string achievement_type_name { get; set; }

        [JsonProperty("xp_rewarded", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int xp_rewarded { get; set; }

        [JsonProperty("sm_rewarded", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int sm_rewarded { get; set; }

        /// <summary>
        /// is_achieved, like is_active, is an int that reads 0 when absent. achieved_at below is
        /// kept as the raw JSON string and is not parsed into a date here.
        /// </summary>
        [JsonProperty("is_achieved", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_achieved { get; set; }

        [JsonProperty("achieved_at", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string achieved_at { get; set; }

        [JsonProperty("description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string description { get; set; }

        /// <summary>
        /// texture is a Unity Texture typed into the JSON mapping. When the JSON has no "texture"
        /// key or a null value, the property stays null, and a null texture is left out when
        /// serializing.
        /// </summary>
        [JsonProperty("texture", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Texture texture { get; set; }

        /// <summary>
        /// The three translation key strings are read independently of name, description and
        /// achievement_type_name, and any of them reads as null when absent.
        /// </summary>
        [JsonProperty("translation_key_for_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string translation_key_for_name { get; set; }

        [JsonProperty("translation_key_for_description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string translation_key_for_description { get; set; }

        [JsonProperty("translation_key_for_achievement_type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string translation_key_for_achievement_type { get; set; }
    }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        /// <summary>
        /// achievements stays null, not empty, when the key is missing or null. An empty JSON array
        /// gives an empty list.
        /// </summary>
        [JsonProperty("achievements", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Achievement> achievements { get; set; }
    }
}
