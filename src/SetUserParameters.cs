/*
 * Request body for profile fields; every string property left null is omitted, so only the strings
 * that were set are sent.
 */
using Newtonsoft.Json;
using UnityEngine;


public class SetUserParameters
{
    
    public SetUserParameters()
    {
        
    }



    [JsonProperty(PropertyName = "country_id", NullValueHandling = NullValueHandling.Ignore)]
    public string country_id { get; set; }

    

    [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
    public string description { get; set; }

    

    [JsonProperty(PropertyName = "username", NullValueHandling = NullValueHandling.Ignore)]
    public string username { get; set; }

    

    /// <summary>
    /// String id, matching avatar_content_id in GetUserProfileResponse and the string ContentItem
    /// id in SetUserAvatarResponse.
    /// </summary>
    [JsonProperty(PropertyName = "avatar_content_id", NullValueHandling = NullValueHandling.Ignore)]
    public string avatar_content_id { get; set; }

    

    [JsonProperty(PropertyName = "password", NullValueHandling = NullValueHandling.Ignore)]
    public string password { get; set; }

    

    [JsonProperty(PropertyName = "first_name", NullValueHandling = NullValueHandling.Ignore)]
    public string first_name { get; set; }

    

    [JsonProperty(PropertyName = "last_name", NullValueHandling = NullValueHandling.Ignore)]
    public string last_name { get; set; }

    

    /// <summary>
    /// An int is never null, so NullValueHandling.Ignore never drops it: avatar_type_id is always
    /// sent, as 0 when not assigned.
    /// </summary>
    [JsonProperty(PropertyName = "avatar_type_id", NullValueHandling = NullValueHandling.Ignore)]
    public int avatar_type_id { get; set; }

}
