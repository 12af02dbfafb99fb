/*
 * Request body that sends a batch of transactions for one user and shop. The outer object names
 * user_id and shop_id, and transactions holds one Transaction per record. Each record carries
 * PayPal payment details, order and delivery data, item and price figures, and an is_update
 * marker. Every value, including amounts, quantities and flags, is a string, so callers format
 * numbers themselves. Null strings are dropped from the JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class UpdateInsertTransactioRequest
{
    [JsonProperty(PropertyName = "user_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string user_id { get; set; }
    [JsonProperty(PropertyName = "shop_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string shop_id { get; set; }
    /// <summary>
    /// transactions lacks NullValueHandling.Ignore, so a null list is written as an explicit JSON
    /// null instead of being left out like the other fields. An empty list is written as [].
    /// </summary>
    [JsonProperty(PropertyName = "transactions", Required = Required.Default)]
    public List<Transaction> transactions { get; set; }
    
    /// <summary>
    /// One record in the batch. Each null field is omitted, so the JSON for a record can hold
    /// anywhere from none to all of the keys below.
    /// </summary>
    public class Transaction
    {
        [JsonProperty(PropertyName = "transaction_type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string transaction_type { get; set; }
        [JsonProperty(PropertyName = "paypal_id_email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_id_email { get; set; }
        [JsonProperty(PropertyName = "paypal_transaction_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_transaction_id { get; set; }
        [JsonProperty(PropertyName = "paypal_parent_transaction_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_parent_transaction_id { get; set; }
        [JsonProperty(PropertyName = "paypal_trans_create_time", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_trans_create_time { get; set; }
        [JsonProperty(PropertyName = "paypal_trans_event_type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_trans_event_type { get; set; }
        [JsonProperty(PropertyName = "paypal_trans_summary", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_trans_summary { get; set; }
        [JsonProperty(PropertyName = "paypal_trans_amount_total", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_trans_amount_total { get; set; }
        [JsonProperty(PropertyName = "paypal_promissory_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_promissory_id { get; set; }
        /// <summary>
        /// This is a string field, so any JSON text placed here is written as an escaped string
        /// value, not as a nested object.
        /// </summary>
        [JsonProperty(PropertyName = "paypal_trans_resp_stringified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_trans_resp_stringified { get; set; }
        [JsonProperty(PropertyName = "paypal_trans_status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paypal_trans_status { get; set; }
        [JsonProperty(PropertyName = "order_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string order_id { get; set; }
        [JsonProperty(PropertyName = "post_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string post_id { get; set; }
        [JsonProperty(PropertyName = "delivery_status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string delivery_status { get; set; }
        [JsonProperty(PropertyName = "item_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string item_name { get; set; }
        [JsonProperty(PropertyName = "item_quantity", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string item_quantity { get; set; }
        /// <summary>
        /// sell_price, net_price, margin and amount are strings, so no decimal rounding happens
        /// here. The text passes through exactly as set; for example, "19.90" stays "19.90".
        /// </summary>
        [JsonProperty(PropertyName = "sell_price", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string sell_price { get; set; }
        [JsonProperty(PropertyName = "net_price", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string net_price { get; set; }
        [JsonProperty(PropertyName = "margin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string margin { get; set; }
        [JsonProperty(PropertyName = "amount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string amount { get; set; }
        /// <summary>
        /// is_update is a string flag, not a bool. Whatever text the caller sets is sent as is, and
        /// a null leaves the key out.
        /// </summary>
        [JsonProperty(PropertyName = "is_update", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string is_update { get; set; }
    }
}
