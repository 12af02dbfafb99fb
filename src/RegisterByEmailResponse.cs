/*
 * Maps the reply to registering by email: data holds code, message, is_new_user and user. Only
 * Required.Default is set, so keys missing from the JSON keep their defaults.
 */
using Newtonsoft.Json;

public class RegisterByEmailResponse : BaseResponse
{
    [JsonProperty("data", Required = Required.Default)]
    public Data data { get; set; }




    /// <summary>
    /// A separate type from LoginResponse.User: user_id, is_admin and type_id are strings here, and
    /// it adds username. Values must be converted when moving between the two.
    /// </summary>
    public class User
    {
        [JsonProperty("user_id", Required = Required.Default)]
        public string user_id { get; set; }

        [JsonProperty("is_admin", Required = Required.Default)]
        public string is_admin { get; set; }

        [JsonProperty("type_id", Required = Required.Default)]
        public string type_id { get; set; }

        [JsonProperty("email", Required = Required.Default)]
        public string email { get; set; }

        [JsonProperty("username", Required = Required.Default)]
        public string username { get; set; }

        [JsonProperty("is_active", Required = Required.Default)]
        public int is_active { get; set; }

        [JsonProperty("is_confirmed", Required = Required.Default)]
        public int is_confirmed { get; set; }

        [JsonProperty("max_category", Required = Required.Default)]
        public int max_category { get; set; }

        [JsonProperty("max_sub_category", Required = Required.Default)]
        public int max_sub_category { get; set; }

        [JsonProperty("level_id", Required = Required.Default)]
        public int level_id { get; set; }

        [JsonProperty("xp_balance", Required = Required.Default)]
        public int xp_balance { get; set; }

        [JsonProperty("sm_balance", Required = Required.Default)]
        public int sm_balance { get; set; }

        /// <summary>
        /// The token sits at data.user.access_token, so both data and user need null checks before
        /// it is read.
        /// </summary>
        [JsonProperty("access_token", Required = Required.Default)]
        public string access_token { get; set; }
    }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default)]
        public string message { get; set; }

        /// <summary>
        /// An int flag that reads as 0 when the key is absent.
        /// </summary>
        [JsonProperty("is_new_user", Required = Required.Default)]
        public int is_new_user { get; set; }

        [JsonProperty("user", Required = Required.Default)]
        public User user { get; set; }


    }
}
