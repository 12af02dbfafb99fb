/*
 * Three request bodies for changing an existing campaign, each keyed by its utm_campaign string:
 * adding product ids, adding recipients, and setting a status. A null utmCampaign is left out of
 * the JSON entirely.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class UpdateCampaignAddProductsRequest
{
    #region API vars names

    [JsonProperty("utm_campaign", NullValueHandling = NullValueHandling.Ignore)]
    public string utmCampaign { get; set; }

    /// <summary>
    /// A set, so repeated ids collapse before sending; it serializes as a JSON array whose order is
    /// not guaranteed.
    /// </summary>
    [JsonProperty("product_ids", NullValueHandling = NullValueHandling.Ignore)]
    public HashSet<int> products { get; set; }

    #endregion
}

public class UpdateCampaignAddRecipientsRequest
{
    #region API vars names

    [JsonProperty("utm_campaign", NullValueHandling = NullValueHandling.Ignore)]
    public string utmCampaign { get; set; }

    [JsonProperty("recipients", NullValueHandling = NullValueHandling.Ignore)]
    public List<Recipient> recipients { get; set; }

    public class Recipient
    {
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }

        [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
        public string email { get; set; }

        /// <summary>
        /// Null recipient fields are omitted, so one recipient can carry just an email or just a
        /// phone number.
        /// </summary>
        [JsonProperty("phone_number", NullValueHandling = NullValueHandling.Ignore)]
        public string phoneNumber { get; set; }
    }

    #endregion
}

public class UpdateCampaignPutIntoQueueRequest
{
    #region API vars names

    [JsonProperty("utm_campaign", NullValueHandling = NullValueHandling.Ignore)]
    public string utmCampaign { get; set; }

    /// <summary>
    /// An int is always written, so status 0 is sent when unset.
    /// </summary>
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int status { get; set; }

    #endregion
}
