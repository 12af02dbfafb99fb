using Newtonsoft.Json;

/// <summary>
/// When each expiring social token was got and how long it lives, kept on the device by
/// PlayerPrefsHelper. A network whose token was never saved stays null.
/// </summary>
public class ExpirationTokenSettings
{
    [JsonProperty(PropertyName = "expiration_twitter", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TokenTime expiration_twitter { get; set; }

    [JsonProperty(PropertyName = "expiration_linkedin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TokenTime expiration_linkedin { get; set; }

    [JsonProperty(PropertyName = "expiration_ok", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TokenTime expiration_ok { get; set; }

    [JsonProperty(PropertyName = "expiration_vk", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TokenTime expiration_vk { get; set; }

    public class TokenTime
    {
        /// <summary>
        /// Unix seconds when the token was got.
        /// </summary>
        [JsonProperty(PropertyName = "token_get_time", Required = Required.Default)]
        public long token_get_time { get; set; }

        /// <summary>
        /// Seconds the token lives.
        /// </summary>
        [JsonProperty(PropertyName = "token_live_time", Required = Required.Default)]
        public int token_live_time { get; set; }
    }
}
