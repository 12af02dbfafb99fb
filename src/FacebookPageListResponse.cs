/*
 * Binds a JSON page listing to typed objects for Json.NET: the data array becomes a list of Datum
 * entries, and paging leads to a Cursors pair. Each property is tied to its JSON key by
 * PropertyName, so renaming a C# property leaves the mapping intact, while editing PropertyName
 * changes it. A key that is missing or null leaves its property at its default, which is null for
 * every member here.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class FacebookPageListResponse
{

    /// <summary>
    /// Null when the reply has no data key, but an empty list for an empty JSON array, so callers
    /// must handle both cases.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public List<Datum> data { get; set; }

    /// <summary>
    /// Reaching a cursor goes through paging and then cursors, and either step may be null.
    /// </summary>
    [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "paging", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public Paging paging { get; set; }

    /// <summary>
    /// One element of a Datum's category_list, with id and name both kept as strings.
    /// </summary>
    public class CategoryList
    {
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string id { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string name { get; set; }



    }

    /// <summary>
    /// The id stays a string rather than a number, so long identifiers pass through with no numeric
    /// conversion.
    /// </summary>
    public class Datum
    {

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "access_token", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string access_token { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "category", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string category { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string name { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string id { get; set; }

        /// <summary>
        /// Permission names are plain strings, not an enum, so values this code has never seen
        /// still deserialize without error.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "perms", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<string> perms { get; set; }

        /// <summary>
        /// Filled from its own key, independently of the single category string above it.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "category_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<CategoryList> category_list { get; set; }


    }

    /// <summary>
    /// The before and after strings are stored exactly as received and are never parsed here.
    /// </summary>
    public class Cursors
    {

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "before", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string before { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "after", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string after { get; set; }

    }


    public class Paging
    {

        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "cursors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Cursors cursors { get; set; }

    }

}
