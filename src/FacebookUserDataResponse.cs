/// <summary>
/// Binds the id, name and email keys of a JSON user record to string properties; a key that is
/// missing or null leaves its property null, and null properties are omitted on serialization.
/// </summary>
public class FacebookUserDataResponse
{

    [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string id { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string name { get; set; }

    [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "email", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string email { get; set; }
}
