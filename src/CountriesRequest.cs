/*
 * Request body for a country list, with four optional fields written under snake_case JSON names.
 * Null strings are left out of the JSON. is_options is an int, so it is always written, as 0 when
 * unset.
 */
using Newtonsoft.Json;

public class CountriesRequest
{
    [JsonProperty(PropertyName = "is_options", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int is_options { get; set; }
    [JsonProperty(PropertyName = "lang", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string lang { get; set; }
    [JsonProperty(PropertyName = "order_by", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string order_by { get; set; }
    [JsonProperty(PropertyName = "order_way", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string order_way { get; set; }
}
