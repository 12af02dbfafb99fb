/// <summary>
/// Binds one flat report row with no nested rows to typed properties for Json.NET. All the counts,
/// sum_daily_nb_uniq_visitors and logoHeight included, are plain ints. A missing or null key
/// therefore leaves 0 rather than failing, and that 0 can't be told apart from a real zero, while a
/// number outside the Int32 range makes deserialization throw. label, code, logo and segment stay
/// strings, kept as received. Every property uses NullValueHandling.Ignore, so nulls are skipped in
/// both directions.
/// </summary>
public class TopVisitingCoutriesResponse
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
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "code", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string code { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "logo", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string logo { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "segment", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string segment { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "logoHeight", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int logoHeight { get; set; } 
	

	
}
