/*
 * Sends a category's product exclusions for a user's shop as JSON. Null ids and a null list are
 * left out of the output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class ManageProductsRequest
{
    [JsonProperty("user_id",Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string user_id { get; set; }

    [JsonProperty("shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string shop_id { get; set; }

    [JsonProperty("category_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string category_id { get; set; }

    /// <summary>
    /// Null leaves the key out entirely; an empty list writes [].
    /// </summary>
    [JsonProperty("excluded_products", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public List<ExcludedProduct> excluded_products { get; set; }

    /// <summary>
    /// Ints are never null, so all three int fields are always written. For action 1, id 0 and a
    /// null product_id, the output is {"action":1,"id":0,"is_disabled":0}.
    /// </summary>
    public class ExcludedProduct
    {
        [JsonProperty("action", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int action { get; set; }

        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int id { get; set; }

        [JsonProperty("product_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string product_id { get; set; }

        [JsonProperty("is_disabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_disabled { get; set; }
    }
}
