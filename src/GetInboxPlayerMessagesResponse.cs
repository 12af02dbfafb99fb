/*
 * Describes the JSON reply that lists a player's inbox messages, mapped by Newtonsoft.Json. The
 * data block carries a code, a text message, a list of Message entries and a paging total. Each
 * entry keeps ids, flags and timestamps as raw strings and adds one typed DateTime. Every key is
 * optional, so missing parts stay null or default.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class GetInboxPlayerMessagesResponse: BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }


    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }
        
        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty(PropertyName = "messages", Required = Required.Default)]
        public List<Message> messages { get; set; }

        /// <summary>
        /// Unlike in the detail reply, the paging total is a string here, so callers must parse it
        /// before doing arithmetic.
        /// </summary>
        [JsonProperty(PropertyName = "paginationTotal", Required = Required.Default)]
        public string paginationTotal { get; set; }
    }

    public class Message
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
        /// Holds only a preview of the body; the full text arrives under message in the rows of the
        /// detail reply.
        /// </summary>
        [JsonProperty(PropertyName = "message_preview", Required = Required.Default)]
        public string message_preview { get; set; }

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

        /// <summary>
        /// Newtonsoft.Json parses this from a date string. A missing key leaves DateTime.MinValue,
        /// and a JSON null fails because no null handling is set. Nothing here ties it to
        /// created_at.
        /// </summary>
        [JsonProperty(PropertyName = "dateTime", Required = Required.Default)]
        public DateTime dateTime { get; set; }
    }
}
