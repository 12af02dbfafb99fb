/*
 * Models a category-tree reply for Newtonsoft.Json: data carries code, message, a map of Category
 * entries under the categories key, and a single firestCategory. Each Category can hold its
 * children twice, as a map under subCategories and as a list under subCategoryList. These are
 * separate JSON keys, and nothing here keeps them in step. SubCategory has its own parent_id and
 * category_id, both ints.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class GetCategoriesTreeResponse : BaseResponse
{
    [JsonProperty (PropertyName = "data", Required = Required.Default)]
    public GetCategoriesTreeResponse.Data data {
        get;
        set;
    }
    public class Data
    {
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
        /// The JSON key categories maps to the C# name categoryValues. With
        /// NullValueHandling.Ignore, a null or absent key leaves the map null, so callers must
        /// check it before iterating.
        /// </summary>
        [JsonProperty (PropertyName = "categories", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, Category> categoryValues {
            get;
            set;
        }
        /// <summary>
        /// The JSON key is firestCategory exactly as written; a reply that spells it any other way
        /// leaves this property null.
        /// </summary>
        [JsonProperty (PropertyName = "firestCategory", Required = Required.Default)]
        public Category firestCategory {
            get;
            set;
        }
    }

    /// <summary>
    /// Unlike Category, category_id is an int here and items_total is a string, so code that moves
    /// ids between the two types has to convert between text and number.
    /// </summary>
    public class SubCategory {

        [JsonProperty (PropertyName = "category_id", Required = Required.Default)]
        public int category_id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "name", Required = Required.Default)]
        public string name {
            get;
            set;
        }
        [JsonProperty (PropertyName = "parent_id", Required = Required.Default)]
        public int parent_id {
            get;
            set;
        }
        /// <summary>
        /// Read as a float here, whereas CategoryRefreshData carries the same marginality_coof key
        /// as a string.
        /// </summary>
        [JsonProperty (PropertyName = "marginality_coof", Required = Required.Default)]
        public float marginality_coof {
            get;
            set;
        }
        [JsonProperty (PropertyName = "thumbnail", Required = Required.Default)]
        public string thumbnail {
            get;
            set;
        }
        [JsonProperty (PropertyName = "items_total", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string items_total {
            get;
            set;
        }
        [JsonProperty (PropertyName = "excluded_products_count", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int excluded_products_count {
            get;
            set;
        }
    }
    /// <summary>
    /// category_id is a string but parent_id is an int, so the two can't be compared directly
    /// without converting one of them.
    /// </summary>
    public class Category
    {
        [JsonProperty (PropertyName = "category_id", Required = Required.Default)]
        public string category_id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "name", Required = Required.Default)]
        public string name {
            get;
            set;
        }
        [JsonProperty (PropertyName = "parent_id", Required = Required.Default)]
        public int parent_id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "marginality_coof", Required = Required.Default)]
        public float marginality_coof {
            get;
            set;
        }
        [JsonProperty (PropertyName = "subCategories", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, SubCategory> subCategoryValues {
            get;
            set;
        }
        [JsonProperty (PropertyName = "thumbnail", Required = Required.Default)]
        public string thumbnail {
            get;
            set;
        }

        /// <summary>
        /// Filled only from the subCategoryList key, while entries under subCategories go into
        /// subCategoryValues; either one may be null when its key is absent.
        /// </summary>
        [JsonProperty (PropertyName = "subCategoryList", Required = Required.Default)]
        public List<SubCategory> subCategoryList {
            get;
            set;
        }
    }
}
