/*
 * Holds the access token read from the access_token field of a token reply.
 */
using Newtonsoft.Json;

public class SwarmTokenResponse
{
    [JsonProperty(PropertyName = "access_token", Required = Required.Default)]
    public string access_token { get; set; }
}
