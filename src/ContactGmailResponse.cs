/*
 * Maps a nested contact feed reply for Newtonsoft.Json: feed holds a list of entries, and each
 * entry has a title, a phone number list and an email list. Every property ignores nulls, so null
 * or missing keys leave the property null, and null properties are dropped when writing.
 */
using Newtonsoft.Json;

public class ContactGmailResponse
{
    [JsonProperty(PropertyName = "feed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Feed feed { get; set; }

    public class Feed
    {
        [JsonProperty(PropertyName = "entry", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.List<Entry> entry { get; set; }
    }

    public class Entry
    {
        [JsonProperty(PropertyName = "title", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Title title { get; set; }
        /// <summary>
        /// Keys that contain a dollar sign, like gd$phoneNumber here and $t in Title, are matched
        /// as literal names, so the C# name can differ from the key.
        /// </summary>
        [JsonProperty(PropertyName = "gd$phoneNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<PhoneNumber> phoneNumber { get; set; }
        [JsonProperty(PropertyName = "gd$email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Email> email { get; set; }
    }

    public class Title
    {
        [JsonProperty(PropertyName = "$t", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }
    }

    public class Email
    {
        [JsonProperty(PropertyName = "address", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string address { get; set; }
    }

    public class PhoneNumber
    {
        /// <summary>
        /// telephone is filled from the uri key of each phone item, taken as is.
        /// </summary>
        [JsonProperty(PropertyName = "uri", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string telephone { get; set; }
    }
}
