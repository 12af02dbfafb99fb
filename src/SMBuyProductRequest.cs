using Newtonsoft.Json;

/// <summary>
/// Body of a currency pack purchase check: the store receipt for the server to validate. Android
/// sends the purchase data and its signature (platform 2), iOS the app receipt (platform 1).
/// </summary>
public class SMBuyProductRequest
{
    [JsonProperty("buy_type", NullValueHandling = NullValueHandling.Ignore)]
    public string BuyType { get; set; }

    [JsonProperty("platform_id", NullValueHandling = NullValueHandling.Ignore)]
    public int PlatformId { get; set; }

    [JsonProperty("purchase_data", NullValueHandling = NullValueHandling.Ignore)]
    public string PurchaseData { get; set; }

    [JsonProperty("data_signature", NullValueHandling = NullValueHandling.Ignore)]
    public string DataSignature { get; set; }

    [JsonProperty("app_receipt", NullValueHandling = NullValueHandling.Ignore)]
    public string AppReceipt { get; set; }
}
