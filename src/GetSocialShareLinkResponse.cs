/*
 * Holds the reply to a share link request: data carries a code, a message and the product URL,
 * plus optional product and shop titles, images and a shop URL.
 */
using Newtonsoft.Json;

public class GetSocialShareLinkResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }
        [JsonProperty(PropertyName = "product_url", Required = Required.Default)]
        public string product_url { get; set; }
        /// <summary>
        /// Optional fields ignore nulls, so a null or missing key leaves them null and they are
        /// dropped when written back out; product_url lacks that setting and serializes a null
        /// explicitly.
        /// </summary>
        [JsonProperty(PropertyName = "product_title", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string product_title { get; set; }
        [JsonProperty(PropertyName = "product_img", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string product_img { get; set; }
        [JsonProperty(PropertyName = "shop_url", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string shop_url { get; set; }
        [JsonProperty(PropertyName = "shop_title", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string shop_title { get; set; }
        [JsonProperty(PropertyName = "shop_img", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string shop_img { get; set; }
    }
}
