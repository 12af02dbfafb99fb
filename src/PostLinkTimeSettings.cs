/*
 * Holds per-network post cooldown values read from JSON by Newtonsoft.Json, one int per supported
 * channel, and a helper that writes one value into them. SaveAndGetPostTimeForNetwork creates a
 * settings object when given null, stores the time in the field for the given network and returns
 * the object. Callers can assign the result back to keep it.
 */
using Newtonsoft.Json;

public class PostLinkTimeSettings
{
    /// <summary>
    /// The fields are non-nullable ints, so a missing or null JSON value leaves the field at 0.
    /// </summary>
    [JsonProperty(PropertyName = "cooldown_sms", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_sms { get; set; }
    [JsonProperty(PropertyName = "cooldown_email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_email { get; set; }
    [JsonProperty(PropertyName = "cooldown_facebook", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_facebook { get; set; }
    [JsonProperty(PropertyName = "cooldown_facebook_park", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_facebook_park { get; set; }
    [JsonProperty(PropertyName = "cooldown_instagram", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_instagram { get; set; }
    [JsonProperty(PropertyName = "cooldown_twitter", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_twitter { get; set; }
    [JsonProperty(PropertyName = "cooldown_linkedin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_linkedin { get; set; }
    [JsonProperty(PropertyName = "cooldown_vk", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_vk { get; set; }
    [JsonProperty(PropertyName = "cooldown_ok", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_ok { get; set; }
    [JsonProperty(PropertyName = "cooldown_swarm", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_swarm { get; set; }
    [JsonProperty(PropertyName = "cooldown_flickr", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int cooldown_flickr { get; set; }

    /// <summary>
    /// Returns the passed-in object changed in place, or, when settings is null, a new one whose
    /// other cooldowns are 0.
    /// </summary>
    public static PostLinkTimeSettings SaveAndGetPostTimeForNetwork(SocialNetworkType type, PostLinkTimeSettings settings, int postTime)
    {
        if (settings == null)
        {
            settings = new PostLinkTimeSettings();
        }

        // Each case writes exactly one field; the value is stored as given, with no check on its
        // sign or range.
        switch (type)
        {
            case SocialNetworkType.email:
                settings.cooldown_email = postTime;
                break;
            case SocialNetworkType.sms:
                settings.cooldown_sms = postTime;
                break;
            case SocialNetworkType.facebook:
                settings.cooldown_facebook = postTime;
                break;
            case SocialNetworkType.facebook_page_park:
                settings.cooldown_facebook_park = postTime;
                break;
            case SocialNetworkType.twitter:
                settings.cooldown_twitter = postTime;
                break;
            case SocialNetworkType.linkedin:
                settings.cooldown_linkedin = postTime;
                break;
            case SocialNetworkType.instagram:
                settings.cooldown_instagram = postTime;
                break;
            case SocialNetworkType.swarm:
                settings.cooldown_swarm = postTime;
                break;
            case SocialNetworkType.vk:
                settings.cooldown_vk = postTime;
                break;
            case SocialNetworkType.flickr:
                settings.cooldown_flickr = postTime;
                break;
            // The odnoklasnuku network is stored in the field named cooldown_ok.
            case SocialNetworkType.odnoklasnuku:
                settings.cooldown_ok = postTime;
                break;
            // Networks without a field here, such as google, youtube or telegram, change nothing,
            // and the settings come back as they were.
            default:
                break;
        }

        return settings;
    }
}
