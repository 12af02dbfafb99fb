/*
 * Maps a purchase response whose data holds a balance and a dictionary of Transaction results,
 * each with helpers that test its numeric code. Unlike the other responses here, no property sets
 * NullValueHandling, so a JSON null for a string or object property is assigned as null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SMBuyProductResponse: BaseResponse
{
    [JsonProperty("data", Required = Required.Default)]
    public Data data { get; set; }

    public class Data
    {
        [JsonProperty("code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty("message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty("products_balance", Required = Required.Default)]
        public ProductsBalance productsBalance { get; set; }

        [JsonProperty("transactions", Required = Required.Default)]
        public Dictionary<string, Transaction> Transactions { get; set; }
    }

    public class ProductsBalance
    {
        [JsonProperty("sm_balance", Required = Required.Default)]
        public int smBalance { get; set; }
    }
   
    public class Transaction
    {
        [JsonProperty("SKU", Required = Required.Default)]
        public string SKU { get; set; }

        [JsonProperty("code", Required = Required.Default)]
        public int Code { get; set; }

        /// <summary>
        /// True only when Code is exactly 1000. A missing code leaves Code at 0, so IsOk returns
        /// false. Since each helper matches one distinct value, at most one of IsOk and
        /// IsTransactionAlreadyExist is true.
        /// </summary>
        public bool IsOk()
        {
            return Code == 1000;
        }

        public bool IsTransactionAlreadyExist()
        {
            return Code == 2030;
        }
    }
}
