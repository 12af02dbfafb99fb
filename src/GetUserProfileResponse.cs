/*
 * Response model for a user profile: Json.NET fills data, whose user carries identity, avatar,
 * account flags and limits, store ranking figures, a nested money balance and the latest
 * achievement. Every property sets NullValueHandling.Ignore, so a JSON null is skipped and the
 * property keeps its default (0 for numbers, null for strings and objects) instead of failing on
 * an int. Callers therefore cannot tell an absent or null number from a real 0.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;


public class GetUserProfileResponse : BaseResponse
{
    
    public GetUserProfileResponse()
    {
        
    }

    /// <summary>
    /// If data is absent or null this stays null, so code reading data.user must check it first.
    /// </summary>
    [JsonProperty(PropertyName = "data", NullValueHandling = NullValueHandling.Ignore)]

    public Data data { get; set; }
    /// <summary>
    /// Money figures use double, unlike the int xp_balance and sm_balance on User, so fractional
    /// amounts are kept.
    /// </summary>
    public class Balance
    {
        public Balance(){}

        [JsonProperty(PropertyName = "balance", NullValueHandling = NullValueHandling.Ignore)]

        public double balance { get; set; }

    

        [JsonProperty(PropertyName = "withdrawable_amount", NullValueHandling = NullValueHandling.Ignore)]

        public double withdrawable_amount { get; set; }

    }

    /// <summary>
    /// Only the id and image url of the newest achievement; the whole object is null when its key
    /// is absent or null.
    /// </summary>
    public class LastAchievement
    {
        public LastAchievement(){}

        [JsonProperty(PropertyName = "achievement_id", NullValueHandling = NullValueHandling.Ignore)]

        public int achievement_id { get; set; }

    

        [JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore)]

        public string url { get; set; }

    }
    /// <summary>
    /// Superset of the user record in AnonymousTokenResponse, adding name, avatar,
    /// email-confirmation, country, description, store and client-count fields.
    /// </summary>
    public class User
    {
        public User(){}

        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]

        public int id { get; set; }

    

        [JsonProperty(PropertyName = "username", NullValueHandling = NullValueHandling.Ignore)]

        public string username { get; set; }

    

        [JsonProperty(PropertyName = "first_name", NullValueHandling = NullValueHandling.Ignore)]

        public string first_name { get; set; }

    

        [JsonProperty(PropertyName = "last_name", NullValueHandling = NullValueHandling.Ignore)]

        public string last_name { get; set; }

    

        /// <summary>
        /// Same key names as avatar_type_id and avatar_content_id in SetUserParameters, with the
        /// type as an int and the content id as a string.
        /// </summary>
        [JsonProperty(PropertyName = "avatar_type_id", NullValueHandling = NullValueHandling.Ignore)]

        public int avatar_type_id { get; set; }

    

        [JsonProperty(PropertyName = "avatar_content_id", NullValueHandling = NullValueHandling.Ignore)]

        public string avatar_content_id { get; set; }

    

        [JsonProperty(PropertyName = "avatar_url", NullValueHandling = NullValueHandling.Ignore)]

        public string avatar_url { get; set; }

    

        [JsonProperty(PropertyName = "avatar_thumb_url", NullValueHandling = NullValueHandling.Ignore)]

        public string avatar_thumb_url { get; set; }

    

        /// <summary>
        /// Typed object so a null or any other JSON value is taken without conversion.
        /// </summary>
        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]

        public object email { get; set; }

    

        [JsonProperty(PropertyName = "access_token", NullValueHandling = NullValueHandling.Ignore)]

        public string access_token { get; set; }

    

        [JsonProperty(PropertyName = "is_active", NullValueHandling = NullValueHandling.Ignore)]

        public int is_active { get; set; }

    

        [JsonProperty(PropertyName = "is_confirmed", NullValueHandling = NullValueHandling.Ignore)]

        public int is_confirmed { get; set; }

    

        [JsonProperty(PropertyName = "is_email_confirmed", NullValueHandling = NullValueHandling.Ignore)]

        public int is_email_confirmed { get; set; }

    

        [JsonProperty(PropertyName = "is_admin", NullValueHandling = NullValueHandling.Ignore)]

        public int is_admin { get; set; }

    

        [JsonProperty(PropertyName = "type_id", NullValueHandling = NullValueHandling.Ignore)]

        public int type_id { get; set; }

    

        [JsonProperty(PropertyName = "max_category", NullValueHandling = NullValueHandling.Ignore)]

        public int max_category { get; set; }

    

        [JsonProperty(PropertyName = "max_sub_category", NullValueHandling = NullValueHandling.Ignore)]

        public int max_sub_category { get; set; }

    

        [JsonProperty(PropertyName = "level_id", NullValueHandling = NullValueHandling.Ignore)]

        public int level_id { get; set; }

    

        [JsonProperty(PropertyName = "xp_balance", NullValueHandling = NullValueHandling.Ignore)]

        public int xp_balance { get; set; }

    

        [JsonProperty(PropertyName = "sm_balance", NullValueHandling = NullValueHandling.Ignore)]

        public int sm_balance { get; set; }

        /// <summary>
        /// Held as a string, the same type SetUserParameters sends under this key.
        /// </summary>
        [JsonProperty(PropertyName = "country_id", NullValueHandling = NullValueHandling.Ignore)]
        public string country_id { get; set; }

        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public string description { get; set; }

        /// <summary>
        /// Ranking figures default to 0 when absent or null, which reads the same as a real
        /// position or rank of 0.
        /// </summary>
        [JsonProperty(PropertyName = "store_position_by_category", NullValueHandling = NullValueHandling.Ignore)]
        public int store_position_by_category { get; set; }

        [JsonProperty(PropertyName = "store_position", NullValueHandling = NullValueHandling.Ignore)]
        public int store_position { get; set; }

        [JsonProperty(PropertyName = "nof_clients", NullValueHandling = NullValueHandling.Ignore)]
        public int nof_clients { get; set; }

        [JsonProperty(PropertyName = "rank", NullValueHandling = NullValueHandling.Ignore)]
        public int rank { get; set; }

        /// <summary>
        /// Nested object that stays null when its key is absent, so check it before reading
        /// balance.balance.
        /// </summary>
        [JsonProperty(PropertyName = "balance", NullValueHandling = NullValueHandling.Ignore)]

        public Balance balance { get; set; }

    

        [JsonProperty(PropertyName = "last_achievement", NullValueHandling = NullValueHandling.Ignore)]

        public LastAchievement last_achievement { get; set; }

    }

    public class Data
    {
        public Data(){}

        /// <summary>
        /// Status code and message come back beside user inside data.
        /// </summary>
        [JsonProperty(PropertyName = "code", NullValueHandling = NullValueHandling.Ignore)]

        public int code { get; set; }

    

        [JsonProperty(PropertyName = "message", NullValueHandling = NullValueHandling.Ignore)]

        public string message { get; set; }

    

        [JsonProperty(PropertyName = "user", NullValueHandling = NullValueHandling.Ignore)]

        public User user { get; set; }

    }
}
