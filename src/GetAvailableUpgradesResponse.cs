/*
 * Maps an available-upgrades response. data.availale_upgrades is a JSON object whose property
 * names become string dictionary keys, each mapped to a BuidlingUpgradeDetail that lists its
 * Upgrade entries. The JsonProperty string is what gets matched against the JSON key, so editing
 * that string changes which key is read, while renaming the C# property does not.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class GetAvailableUpgradesResponse : BaseResponse
{
    [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    public class Upgrade
    {
        [JsonProperty("new_building_level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int new_building_level { get; set; }

        [JsonProperty("building_qualifier_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int building_qualifier_id { get; set; }

        /// <summary>
        /// qualifier_min_value and qualifier_max_value are kept as strings and are not parsed here.
        /// A missing or null value reads as null.
        /// </summary>
        [JsonProperty("qualifier_min_value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string qualifier_min_value { get; set; }

        [JsonProperty("qualifier_max_value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string qualifier_max_value { get; set; }
    }

    public class BuidlingUpgradeDetail
    {
        [JsonProperty("leading_groupping_upgrade_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int leading_groupping_upgrade_id { get; set; }

        /// <summary>
        /// is_blocked_by_previous is an int and reads 0 when the key is missing or null.
        /// </summary>
        [JsonProperty("is_blocked_by_previous", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_blocked_by_previous { get; set; }

        [JsonProperty("shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int shop_id { get; set; }

        [JsonProperty("building_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int building_id { get; set; }

        [JsonProperty("group_sm_cost", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int group_sm_cost { get; set; }

        [JsonProperty("upgrades", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Upgrade> upgrades { get; set; }
    }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        /// <summary>
        /// Keys are the JSON object's property names as written; for example, {"7": {...}} gives
        /// the key "7". A missing or null "availale_upgrades" leaves the dictionary null.
        /// </summary>
        [JsonProperty("availale_upgrades", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, BuidlingUpgradeDetail> availale_upgrades { get; set; }
    }
}
