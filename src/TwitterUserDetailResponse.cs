/*
 * Deserialization shape for a Twitter user's id, display name and screen name, all kept as
 * strings. A missing or null value leaves the property null.
 */
using Newtonsoft.Json;

public class TwitterUserDetailResponse
{
    [JsonProperty(PropertyName = "id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string id { get; set; }
    [JsonProperty(PropertyName = "name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string name { get; set; }
    [JsonProperty(PropertyName = "screen_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string screen_name { get; set; }   
}
