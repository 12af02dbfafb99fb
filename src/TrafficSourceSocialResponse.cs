/// <summary>
/// Binds one flat report row with the same integer counts as TopVisitingCoutriesResponse, plus url,
/// logo and idsubdatatable. Every count is a plain int, so a missing or null key reads as 0 and a
/// number outside the Int32 range throws during deserialization. idsubdatatable is stored only as a
/// number: the class has no subtable property, so a subtable key in the reply isn't bound.
/// </summary>
public class TrafficSourceSocialResponse
{
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "label", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string label { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int nb_visits { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_actions", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int nb_actions { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "max_actions", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int max_actions { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_visit_length", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int sum_visit_length { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "bounce_count", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int bounce_count { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_visits_converted", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int nb_visits_converted { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int sum_daily_nb_uniq_visitors { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_nb_users", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int sum_daily_nb_users { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "url", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string url { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "logo", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string logo { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "idsubdatatable", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int idsubdatatable { get; set; } 
	
	
}
