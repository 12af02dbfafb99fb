/*
 * Json.NET fills this from the reply; code and message sit inside "data" beside the videos list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The academy videos of one network.
/// </summary>
public class GetAcademyVideosResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }

        /// <summary>
        /// With Required.Default, a missing "videos" key leaves the list null rather than failing
        /// the parse.
        /// </summary>
        [JsonProperty(PropertyName = "videos", Required = Required.Default)]
        public List<AcademyVideo> videos { get; set; }
    }
}
