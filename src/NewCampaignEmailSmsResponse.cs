/*
 * Reads a campaign-creation reply whose utmCampaign matches the utm_campaign key of the update
 * requests; with no NullValueHandling.Ignore, a JSON null for either int field fails to convert.
 */
using Newtonsoft.Json;

public class NewCampaignEmailSmsResponse : BaseResponse
{
    [JsonProperty("data")]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty("code")]
        public int code { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        [JsonProperty("utm_campaign")]
        public string utmCampaign { get; set; }

        [JsonProperty("nof_selected_products")]
        public int numberOfSelectedProducts { get; set; }
    }
}
