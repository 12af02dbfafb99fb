/*
 * JSON model of the user-info response, filled by Newtonsoft. The root data object holds a code, a
 * message and the user record. The user holds profile values, balances and an updates block of
 * before-and-after pairs. Every nested class is reached from data through user, either directly
 * (Balance, Updates) or through Updates for the pair classes. PushFlowHandler reads data.user.id
 * to tell the player's own inbox messages from those of others.
 */
using Newtonsoft.Json;

public class UserGetInfoResponse : BaseResponse
{
    /// <summary>
    /// A missing or null data object leaves this property null.
    /// </summary>
    [JsonProperty(Required = Required.Default, PropertyName = "data")]
    public Data data { get; set; }

    /// <summary>
    /// Every property here uses NullValueHandling.Ignore, so a JSON null is skipped: ints and
    /// floats stay 0, and strings and objects stay null.
    /// </summary>
    public class User
    {
        /// <summary>
        /// The id is a string; PushFlowHandler compares it with each inbox message's
        /// creator_user_id to skip the player's own messages.
        /// </summary>
        [JsonProperty(Required = Required.Default, PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "access_token", NullValueHandling = NullValueHandling.Ignore)]
        public string access_token { get; set; }

        /// <summary>
        /// These status-like values are ints; a null or missing value reads as 0, which cannot be
        /// told apart from a real 0.
        /// </summary>
        [JsonProperty(Required = Required.Default, PropertyName = "is_active", NullValueHandling = NullValueHandling.Ignore)]
        public int is_active { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "is_confirmed", NullValueHandling = NullValueHandling.Ignore)]
        public int is_confirmed { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "is_email_confirmed", NullValueHandling = NullValueHandling.Ignore)]
        public int is_email_confirmed { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "is_admin", NullValueHandling = NullValueHandling.Ignore)]
        public int is_admin { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "type_id", NullValueHandling = NullValueHandling.Ignore)]
        public int type_id { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "max_category", NullValueHandling = NullValueHandling.Ignore)]
        public int max_category { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "max_sub_category", NullValueHandling = NullValueHandling.Ignore)]
        public int max_sub_category { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "level_id", NullValueHandling = NullValueHandling.Ignore)]
        public int level_id { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "xp_balance", NullValueHandling = NullValueHandling.Ignore)]
        public int xp_balance { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "sm_balance", NullValueHandling = NullValueHandling.Ignore)]
        public int sm_balance { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string email { get; set; }

        /// <summary>
        /// Balance uses float for balance and withdrawable_amount, while PrevValue and CurrentValue
        /// under updates declare the same names as int.
        /// </summary>
        [JsonProperty(Required = Required.Default, PropertyName = "balance", NullValueHandling = NullValueHandling.Ignore)]
        public Balance balance { get; set; }

        /// <summary>
        /// Holds before-and-after pairs for changed values; any member may be null when that value
        /// is absent.
        /// </summary>
        [JsonProperty(Required = Required.Default, PropertyName = "updates", NullValueHandling = NullValueHandling.Ignore)]
        public Updates updates { get; set; }

        /// <summary>
        /// Read as a float, so fractional values are kept; a JSON null leaves 0.
        /// </summary>
        [JsonProperty(Required = Required.Default, PropertyName = "next_level_percentage", NullValueHandling = NullValueHandling.Ignore)]
        public float next_level_percentage { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "language_id", NullValueHandling = NullValueHandling.Ignore)]
        public int language_id { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "language_id_updated_at", NullValueHandling = NullValueHandling.Ignore)]
        public int language_id_updated_at { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "facebook_id", NullValueHandling = NullValueHandling.Ignore)]
        public string facebook_id { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "google_id", NullValueHandling = NullValueHandling.Ignore)]
        public string google_id { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "twitter_id", NullValueHandling = NullValueHandling.Ignore)]
        public string twitter_id { get; set; }
    }

    public class Balance
    {
        [JsonProperty(Required = Required.Default, PropertyName = "balance", NullValueHandling = NullValueHandling.Ignore)]
        public float balance { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "withdrawable_amount", NullValueHandling = NullValueHandling.Ignore)]
        public float withdrawable_amount { get; set; }
    }

    /// <summary>
    /// Unlike User, code and message have no NullValueHandling.Ignore. A JSON null for the int code
    /// cannot be stored, and Newtonsoft raises a conversion error, while a null message simply
    /// becomes null.
    /// </summary>
    public class Data
    {
        [JsonProperty(Required = Required.Default, PropertyName = "code")]
        public int code { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "message")]
        public string message { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "user")]
        public User user { get; set; }
    }

    /// <summary>
    /// Pair shape shared by LevelId, XpBalance and SmBalance. Example: a level change from 3 to 4
    /// arrives as {"prev_value":3,"current_value":4}, and a missing side reads as 0.
    /// </summary>
    public class LevelId
    {
        [JsonProperty(Required = Required.Default, PropertyName = "prev_value", NullValueHandling = NullValueHandling.Ignore)]
        public int prev_value { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "current_value", NullValueHandling = NullValueHandling.Ignore)]
        public int current_value { get; set; }
    }

    public class XpBalance
    {
        [JsonProperty(Required = Required.Default, PropertyName = "prev_value", NullValueHandling = NullValueHandling.Ignore)]
        public int prev_value { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "current_value", NullValueHandling = NullValueHandling.Ignore)]
        public int current_value { get; set; }
    }

    public class SmBalance
    {
        [JsonProperty(Required = Required.Default, PropertyName = "prev_value", NullValueHandling = NullValueHandling.Ignore)]
        public int prev_value { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "current_value", NullValueHandling = NullValueHandling.Ignore)]
        public int current_value { get; set; }
    }

    /// <summary>
    /// PrevValue and CurrentValue repeat Balance's field names as ints and are reached through
    /// BalanceUpd.
    /// </summary>
    public class PrevValue
    {
        [JsonProperty(Required = Required.Default, PropertyName = "balance", NullValueHandling = NullValueHandling.Ignore)]
        public int balance { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "withdrawable_amount", NullValueHandling = NullValueHandling.Ignore)]
        public int withdrawable_amount { get; set; }
    }

    public class CurrentValue
    {
        [JsonProperty(Required = Required.Default, PropertyName = "balance", NullValueHandling = NullValueHandling.Ignore)]
        public int balance { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "withdrawable_amount", NullValueHandling = NullValueHandling.Ignore)]
        public int withdrawable_amount { get; set; }
    }

    /// <summary>
    /// Wraps the balance change as two objects rather than two numbers, so either side may be null.
    /// </summary>
    public class BalanceUpd
    {
        [JsonProperty(Required = Required.Default, PropertyName = "prev_value", NullValueHandling = NullValueHandling.Ignore)]
        public PrevValue prev_value { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "current_value", NullValueHandling = NullValueHandling.Ignore)]
        public CurrentValue current_value { get; set; }
    }

    /// <summary>
    /// Achievement ids here are strings, whereas PushMessage.ExtendedData.id is an int.
    /// </summary>
    public class AchievementId
    {
        [JsonProperty(Required = Required.Default, PropertyName = "prev_value", NullValueHandling = NullValueHandling.Ignore)]
        public string prev_value { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "current_value", NullValueHandling = NullValueHandling.Ignore)]
        public string current_value { get; set; }
    }

    /// <summary>
    /// All five members are optional, so a reader must null-check each one before reading
    /// prev_value or current_value.
    /// </summary>
    public class Updates
    {
        [JsonProperty(Required = Required.Default, PropertyName = "level_id", NullValueHandling = NullValueHandling.Ignore)]
        public LevelId level_id { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "xp_balance", NullValueHandling = NullValueHandling.Ignore)]
        public XpBalance xp_balance { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "sm_balance", NullValueHandling = NullValueHandling.Ignore)]
        public SmBalance sm_balance { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "balance", NullValueHandling = NullValueHandling.Ignore)]
        public BalanceUpd balance { get; set; }

        [JsonProperty(Required = Required.Default, PropertyName = "achievement_id", NullValueHandling = NullValueHandling.Ignore)]
        public AchievementId achievement_id { get; set; }
    }
}
