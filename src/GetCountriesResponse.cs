/*
 * Deserialization shape for a country list reply. data wraps a status code, a message and an
 * ordered list of Country entries, each with a numeric id, a name and a code string. Every
 * property ignores JSON nulls, so a null leaves ints at 0 and references at null. data and
 * countries are also null when absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class GetCountriesResponse : BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Data data { get; set; }
    
    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; set; }
        [JsonProperty(PropertyName = "message", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }
        
        [JsonProperty(PropertyName = "countries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IList<Country> countries { get; set; }
        
    }
    
    public class Country
    {
        [JsonProperty(PropertyName = "id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int id { get; set; }

        [JsonProperty(PropertyName = "name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }

        /// <summary>
        /// Country.code is a string, unlike Data.code, which is the int status code.
        /// </summary>
        [JsonProperty(PropertyName = "code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string code { get; set; }
    }
}
