/*
 * Request body for changing user profile values. With NullValueHandling.Ignore on every property,
 * Newtonsoft leaves out any property that is still null, so a request sends only what the caller
 * set.
 */
using Newtonsoft.Json;

public class UserInfoRequest
{
    /// <summary>
    /// Nullable ints let country_id and avatar_content_id be left out; a plain int would always
    /// send 0.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "country_id")]
    public int? CountryId { get; set; }
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "description")]
    public string Description { get; set; }
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "username")]
    public string Username { get; set; }
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "avatar_content_id")]
    public int? AvatarContentId { get; set; }
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "password")]
    public string Password { get; set; }
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "old_password")]
    public string OldPassword { get; set; }
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "email")]
    public string email { get; set; }
    /// <summary>
    /// Sent as a string, unlike the int language_id in UserGetInfoResponse.User.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "language_id")]
    public string language_id { get; set; }
}
