/*
 * Reads a JSON reply listing message templates: the data object holds a status code, a message,
 * one page of templates and a total used for paging. Each template carries its id, texts, sort
 * position, product count and active flag.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class GetTemplatesEmailsSmsResponse : BaseResponse
{
    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        [JsonProperty("templates", NullValueHandling = NullValueHandling.Ignore)]
        public List<Templates> templates { get; set; }

        /// <summary>
        /// Total across all pages, not the length of templates; it is 0 if the key is missing.
        /// </summary>
        [JsonProperty("paginationTotal", NullValueHandling = NullValueHandling.Ignore)]
        public int paginationTotal { get; set; }
    }

    public class Templates
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public int id { get; set; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }

        /// <summary>
        /// The JSON key and the C# name differ here and in the next field: name_desc fills
        /// description, while the description key fills descriptionSms.
        /// </summary>
        [JsonProperty("name_desc", NullValueHandling = NullValueHandling.Ignore)]
        public string description { get; set; }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public string descriptionSms { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        [JsonProperty("order_position", NullValueHandling = NullValueHandling.Ignore)]
        public int order_position { get; set; }

        [JsonProperty("nof_products", NullValueHandling = NullValueHandling.Ignore)]
        public int numberOfProducts { get; set; }

        /// <summary>
        /// False when is_active is absent or null.
        /// </summary>
        [JsonProperty("is_active", NullValueHandling = NullValueHandling.Ignore)]
        public bool is_active { get; set; }
    }
}
