/// <summary>
/// Adds one int value to BaseResponse; a missing or null value key leaves 0.
/// </summary>
public class TrafficSourceVisitsResponse : BaseResponse
{
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "value", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int value { get; set; } 
}
