/*
 * Request body with three optional tracking id strings. Null ones are omitted, so setting only
 * ga_tracking_id serializes to {"ga_tracking_id":"..."} with the other two keys absent.
 */
using Newtonsoft.Json;
using UnityEngine;

public class UpdateShopIdsRequest 
{
    [JsonProperty("ga_tracking_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string ga_tracking_id { get; set; }

    [JsonProperty("fb_pixel_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string fb_pixel_id { get; set; }

    [JsonProperty("gadw_customer_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string gadw_customer_id { get; set; }
}
