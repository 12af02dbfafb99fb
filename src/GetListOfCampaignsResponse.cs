/*
 * Holds a campaign list reply: data carries a code, a message and a list of campaigns. Each
 * campaign has ids, names, counters, a status and its recipients, and reuses
 * GetContactsResponse.Contact for the recipients. Newtonsoft fills it by the mapped keys, and
 * nothing here checks the values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class GetListOfCampaignsResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        /// <summary>
        /// code has no NullValueHandling, so a JSON null here makes Newtonsoft throw when
        /// converting null to int, while a missing key still leaves 0.
        /// </summary>
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }
        [JsonProperty(PropertyName = "campaigns", Required = Required.Default)]
        public List<Campaigns> campaigns { get; set; }
    }

    public class Campaigns
    {
        /// <summary>
        /// Id and counter fields that ignore nulls read a null or absent key as 0.
        /// </summary>
        [JsonProperty(PropertyName = "user_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int userId { get; set; }
        [JsonProperty(PropertyName = "shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int shopId { get; set; }
        [JsonProperty(PropertyName = "category_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int categoryId { get; set; }
        [JsonProperty(PropertyName = "category_name", Required = Required.Default)]
        public string categoryName { get; set; }
        /// <summary>
        /// name is read from the key name_en.
        /// </summary>
        [JsonProperty(PropertyName = "name_en", Required = Required.Default)]
        public string name { get; set; }
        [JsonProperty(PropertyName = "template_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int templateId { get; set; }
        [JsonProperty(PropertyName = "utm_campaign", Required = Required.Default)]
        public string utmCampaign { get; set; }
        /// <summary>
        /// Recipients reuse the contact type, so its unattributed flags such as isSelectedToSend
        /// start false unless the JSON carries keys with the same names.
        /// </summary>
        [JsonProperty(PropertyName = "recipients", Required = Required.Default)]
        public List<GetContactsResponse.Contact> recipients { get; set; }
        [JsonProperty(PropertyName = "nof_products_attached", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int numberOfProductsAttached { get; set; }
        [JsonProperty(PropertyName = "nof_users_come", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int numberOfUsersCome { get; set; }
        /// <summary>
        /// Unlike the counters, status has no null handling, so a null status fails deserialization
        /// instead of becoming 0.
        /// </summary>
        [JsonProperty(PropertyName = "status", Required = Required.Default)]
        public int status { get; set; }
        /// <summary>
        /// sentDate is an int, so the number sent must fit in 32 bits or conversion fails.
        /// </summary>
        [JsonProperty(PropertyName = "sent_date", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int sentDate { get; set; }
        [JsonProperty(PropertyName = "status_message", Required = Required.Default)]
        public string statusMessage { get; set; }
        [JsonProperty(PropertyName = "nof_recipients", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int numberOfRecipients { get; set; }
    }
}
