/*
 * Deserialization shape for a theme update reply. data holds a status code, a message and a list
 * of Shop entries, each pairing a shop_id with a status string. Shop is declared before Data, but
 * that order has no effect on binding.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class UpdateWpThemeResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    public class Shop
    {
        /// <summary>
        /// status is a per-shop string, so shops in one reply can differ, and a JSON null leaves it
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string status { get; set; }

        
        [JsonProperty(PropertyName = "shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string shop_id { get; set; }
    }
    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }
        [JsonProperty(PropertyName = "shops", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Shop> shops { get; set; }
    }
}
