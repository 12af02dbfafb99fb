/*
 * Deserialization shape for a Yahoo OAuth token reply. It holds the access and refresh tokens, the
 * token type, the lifetime in seconds, the user guid and an expiration date.
 */
using Newtonsoft.Json;
using System;

public class YahooExchangeResponse
{
    [JsonProperty(PropertyName = "access_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string access_token { get; set; }
    [JsonProperty(PropertyName = "token_type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string token_type { get; set; }
    [JsonProperty(PropertyName = "expires_in", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int expires_in { get; set; }
    [JsonProperty(PropertyName = "refresh_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string refresh_token { get; set; }
    /// <summary>
    /// The JSON key xoauth_yahoo_guid binds to guid. Renaming the C# property keeps the binding,
    /// but changing PropertyName breaks it.
    /// </summary>
    [JsonProperty(PropertyName = "xoauth_yahoo_guid", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string guid { get; set; }
    [JsonProperty(PropertyName = "expiration_date", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime expiration_date { get; set; }
}
