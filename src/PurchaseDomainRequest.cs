/*
 * Newtonsoft writes the snake_case names given in the attributes and, because of
 * NullValueHandling.Ignore, leaves out each property that is null. A ContactInfo with only
 * fullName and email set becomes {"contact_info":{"full_name":…,"email":…}}.
 */
using Newtonsoft.Json;

/// <summary>
/// Body of a domain purchase: the registrant's contact details.
/// </summary>
public class PurchaseDomainRequest
{
    /// <summary>
    /// Left null, contact_info is left out as well and the body serializes as {}.
    /// </summary>
    [JsonProperty(PropertyName = "contact_info", NullValueHandling = NullValueHandling.Ignore)]
    public ContactInfo contactInfo { get; set; }

    public class ContactInfo
    {
        [JsonProperty(PropertyName = "full_name", NullValueHandling = NullValueHandling.Ignore)]
        public string fullName { get; set; }

        /// <summary>
        /// Country code and number joined by a dash, e.g. "1-5551234567".
        /// </summary>
        [JsonProperty(PropertyName = "phone_number", NullValueHandling = NullValueHandling.Ignore)]
        public string phoneNumber { get; set; }

        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string email { get; set; }

        [JsonProperty(PropertyName = "street", NullValueHandling = NullValueHandling.Ignore)]
        public string street { get; set; }

        [JsonProperty(PropertyName = "city", NullValueHandling = NullValueHandling.Ignore)]
        public string city { get; set; }

        [JsonProperty(PropertyName = "state_code", NullValueHandling = NullValueHandling.Ignore)]
        public string stateCode { get; set; }

        [JsonProperty(PropertyName = "zip", NullValueHandling = NullValueHandling.Ignore)]
        public string zip { get; set; }

        /// <summary>
        /// Sent as set; the class does not check that countryCode agrees with the code at the start
        /// of phoneNumber.
        /// </summary>
        [JsonProperty(PropertyName = "country_code", NullValueHandling = NullValueHandling.Ignore)]
        public string countryCode { get; set; }
    }
}
