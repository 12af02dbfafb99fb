/*
 * Request body naming one tutorial key; a null key is left out of the JSON.
 */
using Newtonsoft.Json;
using UnityEngine;


public class SetTutorialRequest
{
    
    public SetTutorialRequest()
    {
        
    }



    [JsonProperty(PropertyName = "tutorial_key", NullValueHandling = NullValueHandling.Ignore)]
    public string tutorial_key { get; set; }

}
