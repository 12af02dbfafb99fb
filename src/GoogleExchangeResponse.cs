/*
 * Deserialization shape for a Google OAuth token reply. It holds the access, refresh and ID
 * tokens, the token type and the lifetime in seconds, plus expiration_date and google_id.
 */
using Newtonsoft.Json;
using System;

public class GoogleExchangeResponse
{
    [JsonProperty(PropertyName = "access_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string access_token { get; set; }
    [JsonProperty(PropertyName = "token_type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string token_type { get; set; }
    [JsonProperty(PropertyName = "expires_in", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int expires_in { get; set; }
    [JsonProperty(PropertyName = "refresh_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string refresh_token { get; set; }

    [JsonProperty(PropertyName = "id_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string id_token { get; set; }

    /// <summary>
    /// When the JSON lacks expiration_date, it stays default(DateTime), which is DateTime.MinValue.
    /// Any code that compares against it must treat that value as unset.
    /// </summary>
    [JsonProperty(PropertyName = "expiration_date", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DateTime expiration_date { get; set; }
    
    [JsonProperty(PropertyName = "google_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string google_id { get; set; }
}
