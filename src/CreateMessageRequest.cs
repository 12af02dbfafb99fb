/*
 * Request body with four string fields that carry a subject and message tied to a user id and a
 * shop id. Any field left null is dropped from the serialized JSON rather than written as null.
 */
using Newtonsoft.Json;
using UnityEngine;

public class CreateMessageRequest
{
    [JsonProperty("user_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string user_id { get; set; }

    [JsonProperty("shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string shop_id { get; set; }

    [JsonProperty("subject", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string subject { get; set; }

    [JsonProperty("message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string message { get; set; }
}
