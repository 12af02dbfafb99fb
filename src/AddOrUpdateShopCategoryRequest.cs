/*
 * Request body whose list of chosen shop categories serializes under "categories"; an unset list
 * is written as JSON null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;


public class AddOrUpdateShopCategoryRequest
{
    
    public AddOrUpdateShopCategoryRequest()
    {
        
    }



    [JsonProperty(PropertyName = "categories")]
    public List<InitialShop.CategoryChooseData> categories { get; set; }

}
