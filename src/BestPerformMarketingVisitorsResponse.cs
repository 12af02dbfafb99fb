using Newtonsoft.Json;

public class BestPerformMarketingVisitorsResponse
{
    /// <summary>
    /// Defaults to 0 when value is missing or null, indistinguishable from zero visitors.
    /// </summary>
    [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
    public int value { get; set; }
}
