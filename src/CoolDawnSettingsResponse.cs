/*
 * Maps a JSON response carrying a status code, a message and a set of integer cooldown values, one
 * per channel, onto nested classes through Json.NET. A reader walks
 * response.data.settings.cooldown_x, and either level can be null. Every property is optional and
 * skips JSON nulls, so absent keys keep their defaults.
 */
using Newtonsoft.Json;

public class CoolDawnSettingsResponse : BaseResponse
{
    /// <summary>
    /// If the JSON has no "data" key or sets it to null, data stays null, and reading data.settings
    /// then throws.
    /// </summary>
    [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    /// <summary>
    /// Each cooldown is a plain int, so a missing key or a JSON null leaves it at 0. For example,
    /// {"cooldown_sms":30} yields cooldown_sms 30 and every other field 0, so a real 0 cannot be
    /// told apart from an absent value.
    /// </summary>
    public class Settings
    {
        [JsonProperty("cooldown_sms", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_sms { get; set; }

        [JsonProperty("cooldown_email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_email { get; set; }

        [JsonProperty("cooldown_facebook", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_facebook { get; set; }

        [JsonProperty("cooldown_instagram", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_instagram { get; set; }

        [JsonProperty("cooldown_twitter", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_twitter { get; set; }

        [JsonProperty("cooldown_linkedin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_linkedin { get; set; }

        [JsonProperty("cooldown_vk", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_vk { get; set; }

        [JsonProperty("cooldown_ok", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_ok { get; set; }

        [JsonProperty("cooldown_swarm", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_swarm { get; set; }

        [JsonProperty("cooldown_flickr", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int cooldown_flickr { get; set; }
    }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        /// <summary>
        /// settings is null when the key is missing or null, even if code and message were read.
        /// </summary>
        [JsonProperty("settings", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Settings settings { get; set; }
    }
}
