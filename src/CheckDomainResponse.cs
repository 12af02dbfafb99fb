using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Reply to a domain availability check: the domain asked for, its price and, when it is taken,
/// other available names to offer.
/// </summary>
public class CheckDomainResponse : BaseResponse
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
        [JsonProperty(PropertyName = "is_available", Required = Required.Default)]
        public bool isAvailable { get; set; }

        [JsonProperty(PropertyName = "price", Required = Required.Default)]
        public int price { get; set; }

        /// <summary>
        /// The name the server will register, used for the purchase.
        /// </summary>
        [JsonProperty(PropertyName = "final_domain_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string finalDomainName { get; set; }

        [JsonProperty(PropertyName = "optional_available_domains", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<OptionalAvailableDomain> optional_available_domains { get; set; }
    }

    public class OptionalAvailableDomain
    {
        /// <summary>
        /// The zone without its leading dot, e.g. "com".
        /// </summary>
        [JsonProperty(PropertyName = "tld", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string tld { get; set; }
    }
}
