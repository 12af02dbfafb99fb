/*
 * Describes the JSON reply for balance and withdrawal that Newtonsoft.Json maps into these
 * classes. The data block carries a status code and message, a Balance with two float amounts, and
 * a list of PaymentMethod entries. All keys are optional, so any missing part stays null or 0. The
 * nested classes are plain containers with no logic.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class GetBalanceWithdrawResponse: BaseResponse
{

    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }


    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty(PropertyName = "balance", Required = Required.Default)]
        public Balance balance { get; set; }

        [JsonProperty(PropertyName = "payment_methods", Required = Required.Default)]
        public List<PaymentMethod> payment_methods { get; set; }
    }

    public class Balance
    {

        /// <summary>
        /// The JSON key "balance" lands in balance_amount. Because null is ignored, a JSON null
        /// leaves 0 instead of failing the float conversion.
        /// </summary>
        [JsonProperty(PropertyName = "balance", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public float balance_amount { get; set; }

        [JsonProperty(PropertyName = "withdrawable_amount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public float withdrawable_amount { get; set; }
    }

    /// <summary>
    /// Every field, the is_ flags included, is kept as the raw string sent, so callers compare text
    /// instead of reading bools.
    /// </summary>
    public class PaymentMethod
    {
        [JsonProperty(PropertyName = "shop_id", Required = Required.Default)]
        public string shop_id { get; set; }

        [JsonProperty(PropertyName = "payment_method_id", Required = Required.Default)]
        public string payment_method_id { get; set; }

        [JsonProperty(PropertyName = "value", Required = Required.Default)]
        public string value { get; set; }

        [JsonProperty(PropertyName = "is_active", Required = Required.Default)]
        public string is_active { get; set; }

        [JsonProperty(PropertyName = "is_by_default", Required = Required.Default)]
        public string is_by_default { get; set; }

        [JsonProperty(PropertyName = "is_value_an_email", Required = Required.Default)]
        public string is_value_an_email { get; set; }

        [JsonProperty(PropertyName = "payment_method_name", Required = Required.Default)]
        public string payment_method_name { get; set; }
    }
}
