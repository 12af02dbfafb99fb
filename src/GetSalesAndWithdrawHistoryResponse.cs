/*
 * Holds a paged sales and withdrawal history reply: data carries a code, a message, a history list
 * and a pagination total kept as a string. Each History row stores nearly every value, including
 * ids, amounts, prices, timestamps and payment details, as a string exactly as sent. Only
 * dateTimeLatest is typed as DateTime and is_expandable as bool. History implements ICloneable, so
 * a row can be copied and edited without touching the list item it came from.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class GetSalesAndWithdrawHistoryResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }
        [JsonProperty(PropertyName = "history", Required = Required.Default)]
        public List<History> history { get; set; }
        /// <summary>
        /// paginationTotal is a string, so callers must parse it before doing arithmetic; because
        /// nulls are ignored, an absent or null key leaves it null.
        /// </summary>
        [JsonProperty(PropertyName = "paginationTotal", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string paginationTotal { get; set; }
    }

    public class History : ICloneable
    {
        /// <summary>
        /// String fields with no NullValueHandling take a JSON null as null when read, and when
        /// written they emit the key with a null value instead of dropping it.
        /// </summary>
        [JsonProperty(PropertyName = "user_id", Required = Required.Default)]
        public string user_id { get; set; }
        [JsonProperty(PropertyName = "shop_id", Required = Required.Default)]
        public string shop_id { get; set; }
        [JsonProperty(PropertyName = "transaction_type", Required = Required.Default)]
        public string transaction_type { get; set; }
        [JsonProperty(PropertyName = "paypal_id_email", Required = Required.Default)]
        public string paypal_id_email { get; set; }
        [JsonProperty(PropertyName = "paypal_transaction_id", Required = Required.Default)]
        public string paypal_transaction_id { get; set; }
        [JsonProperty(PropertyName = "paypal_parent_transaction_id", Required = Required.Default)]
        public string paypal_parent_transaction_id { get; set; }
        [JsonProperty(PropertyName = "paypal_trans_create_time", Required = Required.Default)]
        public string paypal_trans_create_time { get; set; }
        [JsonProperty(PropertyName = "paypal_trans_event_type", Required = Required.Default)]
        public string paypal_trans_event_type { get; set; }
        [JsonProperty(PropertyName = "paypal_trans_summary", Required = Required.Default)]
        public string paypal_trans_summary { get; set; }
        /// <summary>
        /// Money values such as this total, sell_price, net_price, margin and amount are strings,
        /// so nothing is rounded on read; any sum or comparison needs explicit parsing with a
        /// chosen culture.
        /// </summary>
        [JsonProperty(PropertyName = "paypal_trans_amount_total", Required = Required.Default)]
        public string paypal_trans_amount_total { get; set; }
        [JsonProperty(PropertyName = "paypal_promissory_id", Required = Required.Default)]
        public string paypal_promissory_id { get; set; }
        /// <summary>
        /// Kept as a single string: text sent under this key is stored without being parsed.
        /// </summary>
        [JsonProperty(PropertyName = "paypal_trans_resp_stringified", Required = Required.Default)]
        public string paypal_trans_resp_stringified { get; set; }
        [JsonProperty(PropertyName = "order_id", Required = Required.Default)]
        public string order_id { get; set; }
        [JsonProperty(PropertyName = "post_id", Required = Required.Default)]
        public string post_id { get; set; }
        [JsonProperty(PropertyName = "delivery_status", Required = Required.Default)]
        public string delivery_status { get; set; }
        [JsonProperty(PropertyName = "sell_price", Required = Required.Default)]
        public string sell_price { get; set; }
        [JsonProperty(PropertyName = "net_price", Required = Required.Default)]
        public string net_price { get; set; }
        [JsonProperty(PropertyName = "sell_price_total", Required = Required.Default)]
        public string sell_price_total { get; set; }
        [JsonProperty(PropertyName = "margin", Required = Required.Default)]
        public string margin { get; set; }
        [JsonProperty(PropertyName = "amount", Required = Required.Default)]
        public string amount { get; set; }
        [JsonProperty(PropertyName = "created_by", Required = Required.Default)]
        public string created_by { get; set; }
        [JsonProperty(PropertyName = "created_at", Required = Required.Default)]
        public string created_at { get; set; }
        [JsonProperty(PropertyName = "updated_user_id", Required = Required.Default)]
        public string updated_user_id { get; set; }
        [JsonProperty(PropertyName = "updated_at", Required = Required.Default)]
        public string updated_at { get; set; }
        [JsonProperty(PropertyName = "item_name", Required = Required.Default)]
        public string item_name { get; set; }
        [JsonProperty(PropertyName = "item_quantity", Required = Required.Default)]
        public string item_quantity { get; set; }
        [JsonProperty(PropertyName = "paypal_trans_status", Required = Required.Default)]
        public string paypal_trans_status { get; set; }
        [JsonProperty(PropertyName = "amount_total", Required = Required.Default)]
        public string amount_total { get; set; }
        /// <summary>
        /// The withdrawal_status fields ignore nulls, so unlike the other string fields they are
        /// left out entirely when serialized while null.
        /// </summary>
        [JsonProperty(PropertyName = "withdrawal_status_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string withdrawal_status_id { get; set; }
        [JsonProperty(PropertyName = "withdrawal_status_comment", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string withdrawal_status_comment { get; set; }
        [JsonProperty(PropertyName = "withdrawal_status_comment_for_user", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string withdrawal_status_comment_for_user { get; set; }

        /// <summary>
        /// A missing key leaves DateTime.MinValue, but a JSON null throws because the type is
        /// non-nullable and nulls aren't ignored; string values go through Newtonsoft's date
        /// parsing.
        /// </summary>
        [JsonProperty(PropertyName = "dateTimeLatest", Required = Required.Default)]
        public DateTime dateTimeLatest { get; set; }
        /// <summary>
        /// The same holds for this bool: an absent key means false, and a null fails.
        /// </summary>
        [JsonProperty(PropertyName = "is_expandable", Required = Required.Default)]
        public bool is_expandable { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, and since every property is a string, DateTime or
        /// bool, assigning a property on the copy leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
