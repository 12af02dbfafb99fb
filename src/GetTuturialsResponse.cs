/*
 * Deserialization shape for a tutorials reply, where data holds a status code, a message and a
 * list of tutorial strings. JSON nulls are skipped, so an absent or null tutorials list stays null
 * rather than empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class GetTuturialsResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }
        [JsonProperty(PropertyName = "tutorials", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<string> tutorials { get; set; }
    }
}
