/*
 * Request body holding a type id and a list of content ids; Newtonsoft.Json leaves out a null list
 * but always writes type_id, as 0 when unset.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class GetFileInfoRequest
{

    [JsonProperty(PropertyName = "type_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int type_id { get; set; }

    [JsonProperty(PropertyName = "content_ids", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public List<string> content_ids { get; set; }
}
