/*
 * Body for creating a campaign; templateId is an int, so it is always sent and goes out as 0 if
 * never set.
 */
using Newtonsoft.Json;

public class NewCampaignEmailSmsRequest
{
    #region API vars names

    [JsonProperty("category_id", NullValueHandling = NullValueHandling.Ignore)]
    public string categoryId { get; set; }
    [JsonProperty("name_en", NullValueHandling = NullValueHandling.Ignore)]
    public string name { get; set; }

    [JsonProperty("template_id", NullValueHandling = NullValueHandling.Ignore)]
    public int templateId { get; set; }

    #endregion
}
