using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The currency packs on sale; each is registered with the store by its SKU and shown with its
/// amount and price.
/// </summary>
public class GetSMProductsResponse : BaseResponse
{
    [JsonProperty("data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty("products", Required = Required.Default)]
        public List<Product> products { get; set; }
    }

    public class Product
    {
        [JsonProperty("SKU", Required = Required.Default)]
        public string SKU { get; set; }

        /// <summary>
        /// The Jalvidor money the pack credits.
        /// </summary>
        [JsonProperty("sm_amount", Required = Required.Default)]
        public int sm_amount { get; set; }

        [JsonProperty("price_usd", Required = Required.Default)]
        public float price_usd { get; set; }
    }
}
