/*
 * Maps a subcategory listing: data holds code, message and a categories object. Its keys are
 * strings and its values are SubCategory entries with name, thumbnail, four info strings and
 * counts. NullValueHandling.Ignore on every property means a JSON null is skipped, so ints stay 0,
 * the bool stays false and strings stay null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class SubCategoryListResponse : BaseResponse
{
    [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        /// <summary>
        /// A JSON object, not an array: {"12":{...},"15":{...}} becomes two entries keyed "12" and
        /// "15". The key text isn't checked against the entry's id, which is read separately.
        /// </summary>
        [JsonProperty("categories", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, SubCategory> categories { get; set; }
    }
    /// <summary>
    /// Wraps a values object with the same string-keyed SubCategory shape as categories above.
    /// </summary>
    public class SubCategories
    {
        [JsonProperty("values", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, SubCategory> values { get; set; }
    }
    public class SubCategory
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int id { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }

        [JsonProperty("thumbnail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string thumbnail { get; set; }

        [JsonProperty("cat_sub_info_1", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string cat_sub_info_1 { get; set; }

        [JsonProperty("cat_sub_info_2", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string cat_sub_info_2 { get; set; }

        [JsonProperty("cat_sub_info_3", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string cat_sub_info_3 { get; set; }

        [JsonProperty("cat_sub_info_4", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string cat_sub_info_4 { get; set; }

        [JsonProperty("cat_competition_level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string cat_competition_level { get; set; }

        [JsonProperty("cat_avg_shopping_cart", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cat_avg_shopping_cart { get; set; }

        /// <summary>
        /// items_total is a string, while excluded_products_count and cat_avg_shopping_cart are
        /// ints, so counts come back in mixed types.
        /// </summary>
        [JsonProperty("items_total", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string items_total { get; set; }

        /// <summary>
        /// A bool; null or absence gives false.
        /// </summary>
        [JsonProperty("is_collection_added", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool is_collection_added { get; set; }

        [JsonProperty("excluded_products_count", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int excluded_products_count { get; set; }
    }
}
