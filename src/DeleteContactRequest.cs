/*
 * Request body that sends a single integer is_deleted field as JSON.
 */
using Newtonsoft.Json;

public class DeleteContactRequest
{
    [JsonProperty(PropertyName = "is_deleted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int is_deleted { get; set; }
}
