using Newtonsoft.Json;

/// <summary>
/// One network in the academy list with how many of its videos the player has watched.
/// </summary>
public class SocilNetworkAcademyVideos
{
    [JsonProperty(PropertyName = "social_network_id", Required = Required.Default)]
    public int socialNetworkId { get; set; }

    /// <summary>
    /// Tells apart entries that share an id (e.g. "email" and "sms"); null for most networks.
    /// </summary>
    [JsonProperty(PropertyName = "social_network_type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string socialNetworkType { get; set; }

    [JsonProperty(PropertyName = "social_network_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string socialNetworkName { get; set; }

    [JsonProperty(PropertyName = "viewed_videos", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int viewedVideos { get; set; }

    [JsonProperty(PropertyName = "total_videos", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int totalVideos { get; set; }
}
