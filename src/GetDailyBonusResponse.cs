/*
 * Deserialization shape for a daily bonus reply. data carries a status code, a message, the
 * redeemable day number, whether the bonus is redeemed, and the list of DailyBonusItemData
 * rewards. Several C# names differ from their JSON names, so only the JsonProperty attributes bind
 * them. Renaming a C# property keeps the binding, but changing PropertyName breaks it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class GetDailyBonusResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }
    
    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }
        
        /// <summary>
        /// These fields have no NullValueHandling setting. A JSON null for this int or for
        /// is_redeemed makes deserialization fail instead of leaving a default value.
        /// </summary>
        [JsonProperty(PropertyName = "nof_redeemable_day", Required = Required.Default)]
        public int currentDay { get; set; }
        
        [JsonProperty(PropertyName = "is_redeemed", Required = Required.Default)]
        public bool isRedeem { get; set; }

        [JsonProperty(PropertyName = "daily_bonuses", Required = Required.Default)]
        public List<DailyBonusItemData> dailyBonuses { get; set; }
        
    }
}

/// <summary>
/// One reward entry in dailyBonuses, where the JSON value binds to rewardValue. A JSON null in any
/// field is skipped, leaving 0 or null.
/// </summary>
public class DailyBonusItemData
{
    [JsonProperty(PropertyName = "id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int id { get; set; }
    
    [JsonProperty(PropertyName = "type_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int typeId { get; set; }
    
    [JsonProperty(PropertyName = "type_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string typeName { get; set; }
    [JsonProperty(PropertyName = "value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int rewardValue { get; set; }
    
    [JsonProperty(PropertyName = "congratulation_text", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string congratulationText { get; set; }
}
