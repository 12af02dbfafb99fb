/*
 * Maps a sales and shipment history response in which data carries a code, a message and a list of
 * History records, one per JSON array item. Each record holds user, shop and order ids, tracking
 * and delivery fields, billing name and address parts, buyer fields, a status and a tracking URL,
 * all as strings. Every property is optional and ignores nulls, so an absent string reads as null,
 * and only code, an int, falls back to 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SalesShipmentResponse: BaseResponse
{
    [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }

    public class History
	{
        [JsonProperty("user_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string user_id{ get; set; }

        [JsonProperty("shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string shop_id{ get; set; }

        [JsonProperty("order_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string order_id{ get; set; }

        [JsonProperty("sf_order_custom_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	 	public string sf_order_custom_name{ get; set; }

		[JsonProperty("sf_tracking_number", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string sf_tracking_number{ get; set; }

		[JsonProperty("sf_delivery_service", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string sf_delivery_service{ get; set; }

		/// <summary>
		/// delivery_status and status come from separate keys. Both are kept as raw strings, with
		/// no check of allowed values here.
		/// </summary>
		[JsonProperty("delivery_status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string delivery_status{ get; set; }

		/// <summary>
		/// The C# names copy the JSON keys, including the leading underscores on the _billing
		/// fields. The JsonProperty string alone decides which key is read.
		/// </summary>
		[JsonProperty("_billing_address", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string _billing_address{ get; set; }

		[JsonProperty("_billing_city", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string _billing_city{ get; set; }

		[JsonProperty("_billing_state", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string _billing_state{ get; set; }

		[JsonProperty("_billing_country", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string _billing_country{ get; set; }

		[JsonProperty("_billing_first_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string _billing_first_name{ get; set; }

		[JsonProperty("_billing_last_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	    public string _billing_last_name{ get; set; }

		/// <summary>
		/// created_at stays the raw JSON string and is not parsed into a DateTime here.
		/// </summary>
		[JsonProperty("created_at", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string created_at { get; set; }

		[JsonProperty("buyer_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string buyer_name { get; set; }

		[JsonProperty("buyer_address", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string buyer_address { get; set; }

		[JsonProperty("status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string status { get; set; }

		[JsonProperty("tracking_url", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string tracking_url { get; set; }
    }

    public class Data
	{
		[JsonProperty("code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code{ get; set; }

        [JsonProperty("message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message{ get; set; }

        /// <summary>
        /// history is null when the key is missing or null, and an empty list for an empty array,
        /// so a loop over it must check for null first.
        /// </summary>
        [JsonProperty("history", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<History> history { get; set; }
    }
}
