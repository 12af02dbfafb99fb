/*
 * Holds a token reply, access_token and expires_in, with the expiry kept as a string that callers
 * must parse.
 */
using Newtonsoft.Json;

public class LinkedInTokenResponse
{
    [JsonProperty(PropertyName = "access_token", Required = Required.Default)]
    public string access_token { get; set; }
    [JsonProperty(PropertyName = "expires_in", Required = Required.Default)]
    public string expires_in { get; set; }
}
