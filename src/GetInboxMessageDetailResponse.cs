/*
 * Describes the JSON reply for one inbox message, mapped by Newtonsoft.Json. The data block holds
 * a code and a Message block, which holds rows of message records and an integer total for paging.
 * Unlike the sibling replies, the message key here carries an object, not text. All keys are
 * optional, so absent ones stay null or 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class GetInboxMessageDetailResponse: BaseResponse
{

    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }

    public class Message
    {

        [JsonProperty(PropertyName = "rows", Required = Required.Default)]
        public List<Row> rows { get; set; }

        /// <summary>
        /// Read as int: a quoted number is converted, while a JSON null fails because no null
        /// handling is set.
        /// </summary>
        [JsonProperty(PropertyName = "paginationTotal", Required = Required.Default)]
        public int paginationTotal { get; set; }
    }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }

        /// <summary>
        /// Expects a JSON object with rows and paginationTotal; a plain string under this key
        /// cannot be mapped to Message.
        /// </summary>
        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public Message message { get; set; }
    }

    public class Row
    {
        [JsonProperty(PropertyName = "id", Required = Required.Default)]
        public string id { get; set; }

        [JsonProperty(PropertyName = "user_id", Required = Required.Default)]
        public string user_id { get; set; }

        [JsonProperty(PropertyName = "shop_id", Required = Required.Default)]
        public string shop_id { get; set; }

        [JsonProperty(PropertyName = "subject", Required = Required.Default)]
        public string subject { get; set; }

        [JsonProperty(PropertyName = "is_viewed", Required = Required.Default)]
        public string is_viewed { get; set; }

        /// <summary>
        /// Full message body as text, stored as sent. The flags and timestamps in Row are strings
        /// too, with no parsing done here.
        /// </summary>
        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty(PropertyName = "viewed_at", Required = Required.Default)]
        public string viewed_at { get; set; }

        [JsonProperty(PropertyName = "creator_user_id", Required = Required.Default)]
        public string creator_user_id { get; set; }

        [JsonProperty(PropertyName = "first_name", Required = Required.Default)]
        public string first_name { get; set; }

        [JsonProperty(PropertyName = "last_name", Required = Required.Default)]
        public string last_name { get; set; }

        [JsonProperty(PropertyName = "username", Required = Required.Default)]
        public string username { get; set; }

        [JsonProperty(PropertyName = "avatar_url", Required = Required.Default)]
        public string avatar_url { get; set; }

        [JsonProperty(PropertyName = "created_at", Required = Required.Default)]
        public string created_at { get; set; }
    }
}
