/*
 * Response model that Json.NET fills from a nested object: the top-level data holds a status code,
 * a message, a new-user flag and a user record with its token, limits and balances. Keys missing
 * from the JSON leave their properties at 0 or null.
 */
using Newtonsoft.Json;
using UnityEngine;


public class AnonymousTokenResponse : BaseResponse
{
    
    public AnonymousTokenResponse()
    {
        
    }

    /// <summary>
    /// Unlike the profile models, no property here sets NullValueHandling, so a JSON null for any
    /// int field makes deserialization fail instead of leaving 0.
    /// </summary>
    [JsonProperty(PropertyName = "data")]

    public Data data { get; set; }
    public class User
    {
        public User(){}

        [JsonProperty(PropertyName = "user_id")]

        public string user_id { get; set; }

    

        [JsonProperty(PropertyName = "is_admin")]

        public int is_admin { get; set; }

    

        [JsonProperty(PropertyName = "type_id")]

        public int type_id { get; set; }

    

        /// <summary>
        /// Typed object so any JSON value, including null, is accepted without conversion.
        /// </summary>
        [JsonProperty(PropertyName = "email")]

        public object email { get; set; }

    

        [JsonProperty(PropertyName = "is_active")]

        public int is_active { get; set; }

    

        [JsonProperty(PropertyName = "is_confirmed")]

        public int is_confirmed { get; set; }

    

        [JsonProperty(PropertyName = "max_category")]

        public int max_category { get; set; }

    

        [JsonProperty(PropertyName = "max_sub_category")]

        public int max_sub_category { get; set; }

    

        [JsonProperty(PropertyName = "level_id")]

        public int level_id { get; set; }

    

        [JsonProperty(PropertyName = "xp_balance")]

        public int xp_balance { get; set; }

    

        [JsonProperty(PropertyName = "sm_balance")]

        public int sm_balance { get; set; }

    

        [JsonProperty(PropertyName = "access_token")]

        public string access_token { get; set; }

    }

    public class Data
    {
        public Data(){}

        [JsonProperty(PropertyName = "code")]

        public int code { get; set; }

    

        [JsonProperty(PropertyName = "message")]

        public string message { get; set; }

    

        /// <summary>
        /// Integer flag rather than bool, like the other flag fields in User.
        /// </summary>
        [JsonProperty(PropertyName = "is_new_user")]

        public int is_new_user { get; set; }

    

        [JsonProperty(PropertyName = "user")]

        public User user { get; set; }

    }
}
