/*
 * Response model for an avatar upload, filled by Json.NET. The upload result sits several levels
 * deep: data (ContentData) holds a list of contentitems, each Contentitem holds file metadata and
 * a result, and that result's data holds the stored content_item with its id and url. Reading the
 * new avatar's id thus goes data.contentitems[i].result.data.content_item.id, and any level may be
 * null because every property ignores JSON nulls.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;


public class SetUserAvatarResponse : BaseResponse
{
    
    public SetUserAvatarResponse()
    {
        
    }

    /// <summary>
    /// Top-level status string, separate from the status inside each Result.
    /// </summary>
    [JsonProperty(PropertyName = "status", NullValueHandling = NullValueHandling.Ignore)]

    public string status { get; set; }

    

    [JsonProperty(PropertyName = "data", NullValueHandling = NullValueHandling.Ignore)]

    public ContentData data { get; set; }
    /// <summary>
    /// The JSON keys contain hyphens, so JsonProperty maps them onto underscore property names.
    /// </summary>
    public class Headers
    {
        public Headers(){}

        [JsonProperty(PropertyName = "content-disposition", NullValueHandling = NullValueHandling.Ignore)]

        public string content_disposition { get; set; }

    

        [JsonProperty(PropertyName = "content-type", NullValueHandling = NullValueHandling.Ignore)]

        public string content_type { get; set; }

    }

    /// <summary>
    /// Differs from Contentitem only by letter case: this is the stored file record, while
    /// Contentitem describes one received file entry.
    /// </summary>
    public class ContentItem
    {
        public ContentItem(){}

        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]

        public string id { get; set; }

    

        [JsonProperty(PropertyName = "dir", NullValueHandling = NullValueHandling.Ignore)]

        public string dir { get; set; }

    

        [JsonProperty(PropertyName = "filename", NullValueHandling = NullValueHandling.Ignore)]

        public string filename { get; set; }

    

        [JsonProperty(PropertyName = "resized_files", NullValueHandling = NullValueHandling.Ignore)]

        public IList<string> resized_files { get; set; }

    

        [JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore)]

        public string url { get; set; }

    }

    /// <summary>
    /// Inner payload of a Result, distinct from the outer ContentData reached through the top-level
    /// data.
    /// </summary>
    public class Data
    {
        public Data(){}

        [JsonProperty(PropertyName = "message", NullValueHandling = NullValueHandling.Ignore)]

        public string message { get; set; }

    

        [JsonProperty(PropertyName = "content_item", NullValueHandling = NullValueHandling.Ignore)]

        public ContentItem content_item { get; set; }

    }

    public class Result
    {
        public Result(){}

        [JsonProperty(PropertyName = "status", NullValueHandling = NullValueHandling.Ignore)]

        public string status { get; set; }

    

        [JsonProperty(PropertyName = "data", NullValueHandling = NullValueHandling.Ignore)]

        public Data data { get; set; }

    }
    /// <summary>
    /// One entry of contentitems: fieldName, originalFilename, path, headers and size describe the
    /// received file, and result carries the outcome for it.
    /// </summary>
    public class Contentitem
    {
        public Contentitem(){}

        [JsonProperty(PropertyName = "fieldName", NullValueHandling = NullValueHandling.Ignore)]

        public string fieldName { get; set; }

    

        [JsonProperty(PropertyName = "originalFilename", NullValueHandling = NullValueHandling.Ignore)]

        public string originalFilename { get; set; }

    

        [JsonProperty(PropertyName = "path", NullValueHandling = NullValueHandling.Ignore)]

        public string path { get; set; }

    

        [JsonProperty(PropertyName = "headers", NullValueHandling = NullValueHandling.Ignore)]

        public Headers headers { get; set; }

    

        /// <summary>
        /// Typed int, so a size beyond int.MaxValue bytes makes deserialization fail.
        /// </summary>
        [JsonProperty(PropertyName = "size", NullValueHandling = NullValueHandling.Ignore)]

        public int size { get; set; }

    

        [JsonProperty(PropertyName = "result", NullValueHandling = NullValueHandling.Ignore)]

        public Result result { get; set; }

    }

    public class ContentData
    {
        public ContentData(){}

        [JsonProperty(PropertyName = "code", NullValueHandling = NullValueHandling.Ignore)]

        public int code { get; set; }

    

        [JsonProperty(PropertyName = "message", NullValueHandling = NullValueHandling.Ignore)]

        public string message { get; set; }

    

        /// <summary>
        /// Null when absent, and an empty array gives an empty list, so check both before indexing.
        /// </summary>
        [JsonProperty(PropertyName = "contentitems", NullValueHandling = NullValueHandling.Ignore)]

        public IList<Contentitem> contentitems { get; set; }

    }
}
