/*
 * Holds a contacts reply: data carries a result code and message plus two contact lists, one live
 * and one under contacts_deleted, both using the same Contact type. Contact mixes fields read from
 * JSON with flags that the app sets itself.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class GetContactsResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }
        [JsonProperty(PropertyName = "contacts", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Contact> contacts { get; set; }
        [JsonProperty(PropertyName = "contacts_deleted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Contact> contacts_deleted { get; set; }
    }

    public class Contact
    {
        /// <summary>
        /// Int fields with NullValueHandling.Ignore stay 0 when the key is missing or null, so 0
        /// can't tell an absent key from a real zero.
        /// </summary>
        [JsonProperty(PropertyName = "shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int shopId { get; set; }
        [JsonProperty(PropertyName = "social_network_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int socialNetworkId { get; set; }
        [JsonProperty(PropertyName = "full_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string fullName { get; set; }
        [JsonProperty(PropertyName = "email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string email { get; set; }
        [JsonProperty(PropertyName = "phone_number", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string phoneNumber { get; set; }
        /// <summary>
        /// Has no JsonProperty, so Newtonsoft matches it by property name, case-insensitively, and
        /// writes it under that name when serializing.
        /// </summary>
        public bool isUnsubscribed { get; set; }

        // Utilities
        public bool isSelectedToSend { get; set; }
        /// <summary>
        /// These flags and emailPhoneData also have no attribute, so they are written out along
        /// with the mapped fields whenever a Contact is serialized.
        /// </summary>
        public bool isPhoneContact { get; set; }
        public bool isGmailContact { get; set; }
        public bool isYahooContact { get; set; }
        public string emailPhoneData { get; set; }
    }
}
