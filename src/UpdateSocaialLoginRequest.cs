/*
 * Request body that links social logins, pairing an account id with a verified access token for
 * each of Facebook, Google and Twitter. Because nulls are omitted, a caller can fill only one pair
 * and the JSON carries just those keys. For example, setting only google_id and its token yields
 * an object with those two fields.
 */
using Newtonsoft.Json;

public class UpdateSocaialLoginRequest
{
    [JsonProperty(PropertyName = "facebook_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string facebook_id { get; set; }
    [JsonProperty(PropertyName = "facebook_id_sn_verified_access_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string facebook_id_sn_verified_access_token { get; set; }
    [JsonProperty(PropertyName = "google_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string google_id { get; set; }
    [JsonProperty(PropertyName = "google_id_sn_verified_access_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string google_id_sn_verified_access_token { get; set; }
    [JsonProperty(PropertyName = "twitter_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string twitter_id { get; set; }
    [JsonProperty(PropertyName = "twitter_id_sn_verified_access_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string twitter_id_sn_verified_access_token { get; set; }
}
