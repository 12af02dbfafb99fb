/*
 * Reads a JSON reply whose data object carries a status code, a message and a list of items with
 * their sale counts, kept in the order the JSON lists them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class GetAnalyticTopSalesResponse : BaseResponse
{
    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    #region Serialized classes

    #region Main Data Object

    public class TopSale
    {
        [JsonProperty("item_name", NullValueHandling = NullValueHandling.Ignore)]
        public string item_name { get; set; }

        [JsonProperty("sales_count", NullValueHandling = NullValueHandling.Ignore)]
        public int sales_count { get; set; }
    }

    public class Data
    {
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        /// <summary>
        /// Stays null when top_sales is absent or null, so a missing list differs from an empty
        /// one.
        /// </summary>
        [JsonProperty("top_sales", NullValueHandling = NullValueHandling.Ignore)]
        public List<TopSale> top_sales { get; set; }
    }

    #endregion

    #endregion
}
