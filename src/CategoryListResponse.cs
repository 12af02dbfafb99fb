/*
 * Models a category-list reply for Newtonsoft.Json. The root carries data, and data holds code,
 * message, an untyped categories value and a values map from string keys to Category entries.
 * categories and values are separate JSON keys, and neither is built from the other here, so a
 * reply may fill either one. The Categories class wraps a values map of the same shape, but the
 * categories property is declared as object, not as that class.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class CategoryListResponse : BaseResponse
{
    [JsonProperty (PropertyName = "data", Required = Required.Default)]
    public CategoryListResponse.Data data {
        get;
        set;
    }
    #region subclasses
    public class Data {
        [JsonProperty (PropertyName = "code", Required = Required.Default)]
        public int code {
            get;
            set;
        }
        [JsonProperty (PropertyName = "message", Required = Required.Default)]
        public string message {
            get;
            set;
        }
        /// <summary>
        /// Declared as object, so it receives the raw JSON shape (an object or array token, a
        /// primitive, or null), and the reader must check its type or convert it.
        /// </summary>
        [JsonProperty (PropertyName = "categories", Required = Required.Default)]
        public object categories
        {
            get;
            set;
        }
        /// <summary>
        /// Each JSON object key becomes a dictionary key mapped to a Category; the key stays a
        /// string, and nothing here checks it against the Category's own id field.
        /// </summary>
        [JsonProperty (PropertyName = "values", Required = Required.Default)]
        public Dictionary<string, CategoryListResponse.Category> values {
            get;
            set;
        }
    }

    /// <summary>
    /// Its values property has no JsonProperty attribute, so Json.NET binds it by the property's
    /// own name, values.
    /// </summary>
    public class Categories {
        public Dictionary<string, CategoryListResponse.Category> values {
            get;
            set;
        }
    }
    /// <summary>
    /// id is a string, while cat_avg_shopping_cart, items_total and excluded_products_count are
    /// ints. Of those three, only excluded_products_count ignores a JSON null, so a null in either
    /// of the other two fails deserialization.
    /// </summary>
    public class Category {
        [JsonProperty (PropertyName = "id", Required = Required.Default)]
        public string id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "name", Required = Required.Default)]
        public string name {
            get;
            set;
        }
        [JsonProperty (PropertyName = "thumbnail", Required = Required.Default)]
        public string thumbnail {
            get;
            set;
        }
        [JsonProperty (PropertyName = "cat_sub_info_1", Required = Required.Default)]
        public string cat_sub_info_1 {
            get;
            set;
        }
        [JsonProperty (PropertyName = "cat_sub_info_2", Required = Required.Default)]
        public string cat_sub_info_2 {
            get;
            set;
        }
        [JsonProperty (PropertyName = "cat_sub_info_3", Required = Required.Default)]
        public string cat_sub_info_3 {
            get;
            set;
        }
        [JsonProperty (PropertyName = "cat_sub_info_4", Required = Required.Default)]
        public string cat_sub_info_4 {
            get;
            set;
        }
        [JsonProperty (PropertyName = "cat_competition_level", Required = Required.Default)]
        public string cat_competition_level {
            get;
            set;
        }
        [JsonProperty (PropertyName = "cat_avg_shopping_cart", Required = Required.Default)]
        public int cat_avg_shopping_cart {
            get;
            set;
        }
        [JsonProperty (PropertyName = "items_total", Required = Required.Default)]
        public int items_total {
            get;
            set;
        }
        [JsonProperty (PropertyName = "excluded_products_count", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int excluded_products_count {
            get;
            set;
        }
    }
    #endregion
}
