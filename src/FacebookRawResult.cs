/*
 * Holds a Facebook login result read with Newtonsoft.Json; every field, including the id and
 * expiration timestamp, is kept as a string and may be absent from the JSON.
 */
using Newtonsoft.Json;
public class FacebookRawResult
{
    [JsonProperty(PropertyName = "access_token", Required = Required.Default)]
    public string access_token { get; set; }
    [JsonProperty(PropertyName = "user_id", Required = Required.Default)]
    public string user_id { get; set; }
    [JsonProperty(PropertyName = "name", Required = Required.Default)]
    public string name { get; set; }
    [JsonProperty(PropertyName = "id", Required = Required.Default)]
    public string id { get; set; }
    [JsonProperty(PropertyName = "expiration_timestamp", Required = Required.Default)]
    public string expiration_timestamp { get; set; }
}
