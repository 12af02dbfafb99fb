/*
 * Describes the JSON reply that carries a settings block, mapped by Newtonsoft.Json. The data
 * block holds a code, a message and Settings, which has two strings and one long.
 */
using Newtonsoft.Json;

public class GetRefBookPiwikResponse: BaseResponse
{

    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty(PropertyName = "settings", Required = Required.Default)]
        public Settings settings { get; set; }
    }

    public class Settings
    {

        [JsonProperty(PropertyName = "PIWIK_DOMAIN", Required = Required.Default)]
        public string PIWIK_DOMAIN { get; set; }

        [JsonProperty(PropertyName = "PIWIK_KEY", Required = Required.Default)]
        public string PIWIK_KEY { get; set; }

        /// <summary>
        /// Held as long, so a JSON number beyond int range still fits; a null here fails
        /// conversion.
        /// </summary>
        [JsonProperty(PropertyName = "CASH_TIME", Required = Required.Default)]
        public long CASH_TIME { get; set; }
    }
}
