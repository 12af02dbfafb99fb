/*
 * Request body whose keys match GetUserProfileResponse fields, but every value is a string; null
 * values are omitted, so only the values that were set are sent.
 */
using Newtonsoft.Json;
using UnityEngine;


public class UpdateUserSeenData
{
    
    public UpdateUserSeenData()
    {
        
    }



    [JsonProperty(PropertyName = "level_id", NullValueHandling = NullValueHandling.Ignore)]
    public string level_id { get; set; }

    

    [JsonProperty(PropertyName = "xp_balance", NullValueHandling = NullValueHandling.Ignore)]
    public string xp_balance { get; set; }

    

    [JsonProperty(PropertyName = "sm_balance", NullValueHandling = NullValueHandling.Ignore)]
    public string sm_balance { get; set; }

    

    /// <summary>
    /// Mirrors balance.balance and balance.withdrawable_amount, which the profile holds as doubles;
    /// turning them into strings is left to the caller.
    /// </summary>
    [JsonProperty(PropertyName = "balance", NullValueHandling = NullValueHandling.Ignore)]
    public string balance { get; set; }

    

    [JsonProperty(PropertyName = "withdrawable_amount", NullValueHandling = NullValueHandling.Ignore)]
    public string withdrawable_amount { get; set; }

    

    [JsonProperty(PropertyName = "achievement_id", NullValueHandling = NullValueHandling.Ignore)]
    public string achievement_id { get; set; }

}
