/*
 * Binds the JSON key marginality_coof to MarginalityCoof and keeps it as a string rather than a
 * number.
 */
using Newtonsoft.Json;

public class CategoryRefreshData
{
	[JsonProperty("marginality_coof")]
	public string MarginalityCoof { get; set; }
}
