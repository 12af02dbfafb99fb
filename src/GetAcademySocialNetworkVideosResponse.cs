/*
 * Json.NET fills this from the server's reply: the payload sits under "data", which carries its
 * own code and message beside the list of networks.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The networks that have academy videos, each with its watched count.
/// </summary>
public class GetAcademySocialNetworkVideosResponse : BaseResponse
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
        /// The JSON key "social_networks" maps to socialNetworks; a reply without that key leaves
        /// the list null.
        /// </summary>
        [JsonProperty(PropertyName = "social_networks", Required = Required.Default)]
        public List<SocilNetworkAcademyVideos> socialNetworks { get; set; }
    }
}
