/*
 * Deserialization shape for a friend or follower count reply, nested two levels deep. data holds a
 * code and a message plus an inner data object. The counts in that inner object arrive as strings,
 * so callers must parse them before using them as numbers.
 */
using Newtonsoft.Json;

public class GetNOFFreindsOrFollowersResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }
    
    /// <summary>
    /// socTypeOauth sits beside data at the top level, not inside it, and a missing value leaves 0.
    /// </summary>
    [JsonProperty(PropertyName = "socTypeOauth", Required = Required.Default)]
    public int socTypeOauth { get; set; }
    
    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }
        
        [JsonProperty(PropertyName = "data", Required = Required.Default)]
        public Data2 data { get; set; }
    }
    
    public class Data2
    {
        [JsonProperty(PropertyName = "nof_friends", Required = Required.Default)]
        public string nof_friends { get; set; }
        [JsonProperty(PropertyName = "nof_followers", Required = Required.Default)]
        public string nof_followers { get; set; }
    }
}
