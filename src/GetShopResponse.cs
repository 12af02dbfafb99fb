/*
 * Maps the reply to a shop lookup for Json.NET: the top level holds data, data holds code, message
 * and shop, and shop carries names, domains, font styling, flags and tracking ids. Every property
 * uses Required.Default, so a key missing from the JSON leaves its default instead of failing
 * deserialization.
 */
using Newtonsoft.Json;

public class GetShopResponse : BaseResponse
{
    [JsonProperty("data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty("shop", Required = Required.Default)]
        public Shop shop { get; set; }


    }

    public class Shop
    {
        [JsonProperty("id", Required = Required.Default)]
        public string id { get; set; }

        [JsonProperty("name", Required = Required.Default)]
        public string name { get; set; }

        [JsonProperty("domain_name", Required = Required.Default)]
        public string domain_name { get; set; }

        [JsonProperty("temp_domain_name", Required = Required.Default)]
        public string temp_domain_name { get; set; }

        [JsonProperty("final_domain_name", Required = Required.Default)]
        public string final_domain_name { get; set; }


        [JsonProperty("font_name", Required = Required.Default)]
        public string font_name { get; set; }

        /// <summary>
        /// Typed as object, so Json.NET stores whatever token arrives: a JSON string becomes a
        /// boxed string, an integer a boxed long, and null stays null. Callers must check the
        /// runtime type before using it.
        /// </summary>
        [JsonProperty("font_color_hex", Required = Required.Default)]
        public object font_color_hex { get; set; }

        /// <summary>
        /// This and the other flags above are strings, not bools or ints, so a JSON 1 arrives as
        /// the text "1" and must be compared as a string.
        /// </summary>
        [JsonProperty("is_font_stroke_used", Required = Required.Default)]
        public string is_font_stroke_used { get; set; }

        [JsonProperty("font_stroke_color_hex", Required = Required.Default)]
        public object font_stroke_color_hex { get; set; }

        [JsonProperty("font_stroke_size", Required = Required.Default)]
        public string font_stroke_size { get; set; }

        [JsonProperty("is_active", Required = Required.Default)]
        public string is_active { get; set; }

        [JsonProperty("theme_wp_id", Required = Required.Default)]
        public string theme_wp_id { get; set; }

        [JsonProperty("logo_content_item_id", Required = Required.Default)]
        public object logo_content_item_id { get; set; }

        [JsonProperty("is_smtp_gw_configured", Required = Required.Default)]
        public string is_smtp_gw_configured { get; set; }

        [JsonProperty("is_wp_theme_configured", Required = Required.Default)]
        public string is_wp_theme_configured { get; set; }

        [JsonProperty("piwik_id", Required = Required.Default)]
        public string piwik_id { get; set; }

		/// <summary>
		/// From here on, NullValueHandling.Ignore makes Json.NET skip a JSON null. These strings
		/// then stay null, and the two ints below stay 0.
		/// </summary>
		[JsonProperty("ga_tracking_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string ga_tracking_id { get; set; }

		[JsonProperty("gadw_customer_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string gadw_customer_id { get; set; }

		[JsonProperty("fb_pixel_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string fb_pixel_id { get; set; }

		/// <summary>
		/// An int, unlike the string flags above: a null or absent value reads as 0, so 0 can't be
		/// told apart from a missing key.
		/// </summary>
		[JsonProperty("is_free_domain_granted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int is_free_domain_granted { get; set; }

		[JsonProperty("is_final_domain_available", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int is_final_domain_available { get; set; }
    }
}
