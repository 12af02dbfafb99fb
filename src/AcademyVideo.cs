using Newtonsoft.Json;

/// <summary>
/// One academy video of a network: its YouTube address, preview, reward and place in the
/// watching order.
/// </summary>
public class AcademyVideo
{
    [JsonProperty(PropertyName = "id", Required = Required.Default)]
    public int id { get; set; }

    [JsonProperty(PropertyName = "title", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string title { get; set; }

    [JsonProperty(PropertyName = "youtube_url", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string youtubeUrl { get; set; }

    [JsonProperty(PropertyName = "preview_image_url", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string previewImageUrl { get; set; }

    /// <summary>
    /// Money granted the first time the video is watched.
    /// </summary>
    [JsonProperty(PropertyName = "reward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int reward { get; set; }

    [JsonProperty(PropertyName = "is_watched", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool isWatched { get; set; }

    /// <summary>
    /// Videos are unlocked one at a time in this order.
    /// </summary>
    [JsonProperty(PropertyName = "order_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int orderId { get; set; }

    [JsonProperty(PropertyName = "social_network_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string socialNetworkName { get; set; }
}
