/*
 * Request body for updating a world-map building, serialized with Newtonsoft.Json. A null
 * world_map_ceil_id or qualifiers list is left out of the JSON, while building_level, an int, is
 * always written, as 0 when unset.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class WorldMapBuildingUpdateRequest
{

    [JsonProperty(PropertyName = "building_level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int building_level { get; set; }

    [JsonProperty(PropertyName = "world_map_ceil_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string world_map_ceil_id { get; set; }

    [JsonProperty(PropertyName = "qualifiers", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public List<Qualifier> qualifiers { get; set; }

    public class Qualifier
    {

        /// <summary>
        /// Sent as a string here, although the response qualifier classes read qualifier_id as int.
        /// </summary>
        [JsonProperty(PropertyName = "qualifier_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string qualifier_id { get; set; }

        [JsonProperty(PropertyName = "value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string value { get; set; }
    }
}
