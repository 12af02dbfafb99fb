/*
 * Request body with a single shop_id; when it is null, the body serializes as {}.
 */
using Newtonsoft.Json;

public class UpdateThemeRequest
{
    [JsonProperty(PropertyName = "shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string shop_id { get; set; }
}
