/*
 * Request body that sets the payment methods for one user and shop. payment_methods lists
 * PaymentMethod entries, each with an id, a value, and active and default flags. All these values
 * are strings, and any null one is omitted from the JSON, including the list itself.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class UpdatePaymentOptionRequest
{
    [JsonProperty(PropertyName = "user_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string user_id { get; set; }
    
    [JsonProperty(PropertyName = "shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string shop_id { get; set; }
    
    [JsonProperty(PropertyName = "payment_methods", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public List<PaymentMethod> payment_methods { get; set; }
    
    public class PaymentMethod
    {
        [JsonProperty(PropertyName = "payment_method_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string payment_method_id { get; set; }
        [JsonProperty(PropertyName = "value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string value { get; set; }
        /// <summary>
        /// is_active and is_by_default are string flags, sent exactly as set rather than as
        /// booleans.
        /// </summary>
        [JsonProperty(PropertyName = "is_active", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string is_active { get; set; }
        [JsonProperty(PropertyName = "is_by_default", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string is_by_default { get; set; }
    }
}
