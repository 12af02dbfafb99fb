/*
 * Newtonsoft fills BaseResponse's fields and data; with Required.Default any key may be missing,
 * leaving data, message and domain null and code 0.
 */
using Newtonsoft.Json;

/// <summary>
/// Reply to a domain purchase; on success data.domain holds the registered name.
/// </summary>
public class PurchaseDomainResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty(PropertyName = "domain", Required = Required.Default)]
        public Domain domain { get; set; }
    }

    public class Domain
    {
        /// <summary>
        /// Stays null when final_domain_name is missing or null.
        /// </summary>
        [JsonProperty(PropertyName = "final_domain_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string finalDomainName { get; set; }
    }
}
