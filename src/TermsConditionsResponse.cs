/*
 * Maps the reply carrying site settings: data holds code, message and settings. Settings holds the
 * admin welcome title and text, the company name and the terms and conditions, all as strings.
 */
using Newtonsoft.Json;

public class TermsConditionsResponse : BaseResponse
{
    [JsonProperty("data", Required = Required.Default)]
    public Data data { get; set; }

    public class Settings
    {
        [JsonProperty("admin_welcome_text", Required = Required.Default)]
        public string admin_welcome_text { get; set; }

        [JsonProperty("admin_welcome_title", Required = Required.Default)]
        public string admin_welcome_title { get; set; }

        [JsonProperty("company_name", Required = Required.Default)]
        public string company_name { get; set; }

        [JsonProperty("terms_conditions", Required = Required.Default)]
        public string terms_conditions { get; set; }
    }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default)]
        public string message { get; set; }

        /// <summary>
        /// If settings is absent, data.settings is null, so every text must be reached through a
        /// null check.
        /// </summary>
        [JsonProperty("settings", Required = Required.Default)]
        public Settings settings { get; set; }
    }
}
