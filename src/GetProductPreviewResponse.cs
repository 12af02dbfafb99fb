/*
 * Models a product-preview reply for Newtonsoft.Json: data carries code, message, an untyped
 * products value and a values map from string keys to ProductStuff entries. products and values
 * are separate keys, and nothing here derives one from the other.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class GetProductPreviewResponse : BaseResponse
{
    [JsonProperty (PropertyName = "data", Required = Required.Default)]
    public GetProductPreviewResponse.Data data {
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
        [JsonProperty (PropertyName = "products", Required = Required.Default)]
        public object products
        {
            get;
            set;
        }
        [JsonProperty (PropertyName = "values", Required = Required.Default)]
        public Dictionary<string, GetProductPreviewResponse.ProductStuff> values {
            get;
            set;
        }
    }

    /// <summary>
    /// price is kept as a string, so any arithmetic needs parsing first. is_selected binds to the
    /// bool isSelected, while is_disabled stays an int, so the two are tested differently in code.
    /// </summary>
    public class ProductStuff {
        [JsonProperty (PropertyName = "ID", Required = Required.Default)]
        public string ID {
            get;
            set;
        }
        [JsonProperty (PropertyName = "name", Required = Required.Default)]
        public string name {
            get;
            set;
        }
        [JsonProperty (PropertyName = "price", Required = Required.Default)]
        public string price {
            get;
            set;
        }
        [JsonProperty (PropertyName = "image", Required = Required.Default)]
        public string image {
            get;
            set;
        }
        [JsonProperty (PropertyName = "is_selected", Required = Required.Default)]
        public bool isSelected {
            get;
            set;
        }
        [JsonProperty (PropertyName = "is_disabled", Required = Required.Default)]
        public int is_disabled {
            get;
            set;
        }
    }
    #endregion
}
