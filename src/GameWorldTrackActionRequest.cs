/*
 * Request body that pairs a building id with an action code, both strings, and omits either one
 * from the serialized JSON when it is null.
 */
using Newtonsoft.Json;
using UnityEngine;

public class GameWorldTrackActionRequest
{
    [JsonProperty("building_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string building_id { get; set; }

	[JsonProperty("action_code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string action_code { get; set; }
}
