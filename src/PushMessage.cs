/*
 * Data shape of a received push: text fields read by PushFlowHandler plus an optional extendedData
 * block whose int id selects the achievement to show.
 */
using Newtonsoft.Json;


public class PushMessage
{
    public string title { get; set; }
    public string body { get; set; }
    public string topic_id { get; set; }
    public string type { get; set; }
    public string user_id { get; set; }

    public ExtendedData extendedData { get; set; }

    public class ExtendedData
    {
        [JsonProperty(Required = Required.Default, PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        public int id { get; set; }
    }
}
