/*
 * Request body holding the fields of an OAuth 2.0 authorization-code exchange with Google: the
 * code, the client credentials, the redirect URI and the grant type, under their standard
 * parameter names. Null properties are left out of the JSON.
 */
using Newtonsoft.Json;

public class GoogleExchangeRequest
{
    [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string code { get; set; }
    [JsonProperty(PropertyName = "client_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string client_id { get; set; }
    [JsonProperty(PropertyName = "client_secret", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string client_secret { get; set; }
    [JsonProperty(PropertyName = "redirect_uri", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string redirect_uri { get; set; }
    [JsonProperty(PropertyName = "grant_type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string grant_type { get; set; }
    /// <summary>
    /// ContentType is serialized as a body field like the others; this class does not set it as an
    /// HTTP header.
    /// </summary>
    [JsonProperty(PropertyName = "ContentType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string ContentType { get; set; }
}
