/*
 * Requests named reference books by page. With no NullValueHandling set, a null refbooks is
 * written as "refbooks": null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class RefBookRequest
{
    [JsonProperty("refbooks", Required = Required.Default)]
    public List<string> refbooks { get; set; }

    [JsonProperty("paginationOffset", Required = Required.Default)]
    public int paginationOffset { get; set; }

    [JsonProperty("paginationCount", Required = Required.Default)]
    public int paginationCount { get; set; }
}
