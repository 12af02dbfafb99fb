/*
 * Describes the JSON reply for a sales-amount query, which Newtonsoft.Json maps into these
 * classes. The data block holds a code, a message and SalesAmount, and SalesAmount holds four
 * float totals keyed by period. Every key is optional (Required.Default), so an absent part stays
 * null or 0.
 */
using Newtonsoft.Json;

public class GetAnaliticSalesAmountResponse: BaseResponse
{

    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }


    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty(PropertyName = "sales_amount", Required = Required.Default)]
        public SalesAmount sales_amount { get; set; }
    }

    public class SalesAmount
    {
        /// <summary>
        /// No null handling is set on these floats, so a JSON null here fails conversion, while an
        /// absent key leaves 0.
        /// </summary>
        [JsonProperty(PropertyName = "nof_24h", Required = Required.Default)]
        public float nof_24h { get; set; }

        [JsonProperty(PropertyName = "nof_30days", Required = Required.Default)]
        public float nof_30days { get; set; }

        [JsonProperty(PropertyName = "nof_90days", Required = Required.Default)]
        public float nof_90days { get; set; }

        [JsonProperty(PropertyName = "nof_lifetime", Required = Required.Default)]
        public float nof_lifetime { get; set; }
    }
}
