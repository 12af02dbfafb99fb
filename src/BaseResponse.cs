using System;
using Newtonsoft.Json;

/// <summary>
/// Envelope of every server reply. status is "ok" on success; otherwise error holds the code and
/// message, and error_description a plain text, both null when the server leaves them out.
/// </summary>
public class BaseResponse
{
    public const string STATUS_OK = "ok";

    [JsonProperty(PropertyName = "status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string status { get; set; }

    [JsonProperty(PropertyName = "error", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ResponseError error { get; set; }

    [JsonProperty(PropertyName = "error_description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string error_description { get; set; }

    public bool IsStatusOk()
    {
        return string.Equals(status, STATUS_OK, StringComparison.OrdinalIgnoreCase);
    }

    public class ResponseError
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }

        [JsonProperty(PropertyName = "message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }
    }
}
