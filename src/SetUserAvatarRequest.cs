/*
 * Request body for an avatar upload with a type id, raw file bytes and a description; null fields
 * are omitted.
 */
using Newtonsoft.Json;
using UnityEngine;


public class SetUserAvatarRequest
{
    
    public SetUserAvatarRequest()
    {
        
    }



    [JsonProperty(PropertyName = "type_id", NullValueHandling = NullValueHandling.Ignore)]
    public int type_id { get; set; }

    

    /// <summary>
    /// Json.NET writes a byte array as a base64 string.
    /// </summary>
    [JsonProperty(PropertyName = "file", NullValueHandling = NullValueHandling.Ignore)]
    public byte[] file { get; set; }

    

    [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
    public string description { get; set; }

}
