/*
 * Maps the login reply: data holds code, message and user, and user holds account flags, limits,
 * balances and an access_token. Every property uses NullValueHandling.Ignore, so a JSON null is
 * skipped. Int fields then stay 0 and strings stay null, the same as when the key is missing.
 */
using Newtonsoft.Json;

public class LoginResponse : BaseResponse
{
    [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    /// <summary>
    /// Nested inside LoginResponse and separate from the User in RegisterByEmailResponse; here the
    /// ids and flags are ints.
    /// </summary>
    public class User
    {
        [JsonProperty("user_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int user_id { get; set; }

        [JsonProperty("is_admin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_admin { get; set; }

        [JsonProperty("type_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int type_id { get; set; }

        [JsonProperty("email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string email { get; set; }

        [JsonProperty("is_active", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_active { get; set; }

        [JsonProperty("is_confirmed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_confirmed { get; set; }

        /// <summary>
        /// max_category and max_sub_category read 0 both when the server sends 0 and when it sends
        /// null or nothing, so 0 alone doesn't mean a limit of zero.
        /// </summary>
        [JsonProperty("max_category", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int max_category { get; set; }

        [JsonProperty("max_sub_category", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int max_sub_category { get; set; }

        [JsonProperty("level_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int level_id { get; set; }

        [JsonProperty("xp_balance", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int xp_balance { get; set; }

        [JsonProperty("sm_balance", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int sm_balance { get; set; }

        /// <summary>
        /// Reached as data.user.access_token; if user is null or absent, data.user is null and this
        /// path must be guarded.
        /// </summary>
        [JsonProperty("access_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string access_token { get; set; }
    }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        [JsonProperty("user", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public User user { get; set; }
    }
}
