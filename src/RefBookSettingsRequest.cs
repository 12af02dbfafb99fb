/*
 * Sends a list of keys_sets names; a null list is written as null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class RefBookSettingsRequest
{
    [JsonProperty("keys_sets", Required = Required.Default)]
    public List<string> keys_sets { get; set; }
}
