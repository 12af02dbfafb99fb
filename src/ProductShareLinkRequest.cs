/// <summary>
/// Serializes three string fields under the keys is_short_url, category_id and product_id, omitting
/// any that are null. is_short_url is a string, so it is sent as text rather than as a JSON
/// boolean.
/// </summary>
public class ProductShareLinkRequest
{
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "is_short_url", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string is_short_url { get; set; }

	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "category_id", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string category_id { get; set; }

	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "product_id", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string product_id { get; set; }
}
