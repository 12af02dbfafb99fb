/*
 * Deserialization shape for a Google user's id, email and user name. All three are strings and
 * stay null when missing or null in the JSON.
 */
using Newtonsoft.Json;

public class GoogleUserData
{
    [JsonProperty(PropertyName = "id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string id { get; set; }
    [JsonProperty(PropertyName = "email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string email { get; set; }
    [JsonProperty(PropertyName = "user_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string user_name { get; set; }
}
