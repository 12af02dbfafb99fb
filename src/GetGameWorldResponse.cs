/*
 * Describes the JSON reply for the game world map, mapped by Newtonsoft.Json. The data block
 * carries a code, a message, an Items block and a flat list of Building records. Items takes each
 * section raw as object, so the JSON inside stays untyped. Beside these sit typed dictionaries of
 * Building, and of SocialBuilding for marketing tools, which nothing in this class fills from the
 * raw sections. Building records nest SocialNetworkInfo and Qualifiers, and the three qualifier
 * classes share one shape.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class GetGameWorldResponse: BaseResponse
{
    [JsonProperty(PropertyName = "data", Required = Required.Default)]
    public Data data { get; set; }
   
    /// <summary>
    /// Holds each world section twice: once as an untyped object straight from JSON and once as a
    /// typed dictionary. This class does no conversion between the two.
    /// </summary>
    public class Items{
    
        /// <summary>
        /// Typed as object, so Newtonsoft.Json stores whatever it finds, typically a JObject or
        /// JArray, without checking its shape; a missing key leaves null.
        /// </summary>
        [JsonProperty(PropertyName = "marketing_tools", Required = Required.Default)]
        public object marketing_tools { get; set; }
        [JsonProperty(PropertyName = "shop", Required = Required.Default)]
        public object shop { get; set; }
        [JsonProperty(PropertyName = "academy", Required = Required.Default)]
        public object academy { get; set; }
        [JsonProperty(PropertyName = "sms", Required = Required.Default)]
        public object sms { get; set; }
        [JsonProperty(PropertyName = "newsletter", Required = Required.Default)]
        public object newsletter { get; set; }
        [JsonProperty(PropertyName = "email", Required = Required.Default)]
        public object email { get; set; }
        [JsonProperty(PropertyName = "template_designs", Required = Required.Default)]
        public object template_designs { get; set; }
        [JsonProperty(PropertyName = "facebook_page_park", Required = Required.Default)]
        public object facebook_page_park { get; set; }
        [JsonProperty(PropertyName = "virtual_wallet", Required = Required.Default)]
        public object virtual_wallet { get; set; }
        [JsonProperty(PropertyName = "trophy_room", Required = Required.Default)]
        public object trophy_room { get; set; }
        [JsonProperty(PropertyName = "your_profile", Required = Required.Default)]
        public object your_profile { get; set; }
        [JsonProperty(PropertyName = "analytics_center", Required = Required.Default)]
        public object analytics_center { get; set; }

        /// <summary>
        /// These dictionaries carry no JsonProperty attribute, so Newtonsoft.Json maps them by
        /// their own names, such as shopDictionary, and serializes them under those names. A reply
        /// that uses only the section keys above leaves them null.
        /// </summary>
        public Dictionary<string, Building> shopDictionary { get; set; }
        public Dictionary<string, Building> academyDictionary { get; set; }
        public Dictionary<string, Building> smsDictionary { get; set; }
        public Dictionary<string, Building> newsletterDictionary { get; set; }
        public Dictionary<string, Building> emailDictionary { get; set; }
        public Dictionary<string, Building> template_designsDictionary { get; set; }
        public Dictionary<string, Building> facebook_page_parkDictionary { get; set; }
        public Dictionary<string, Building> virtual_walletDictionary { get; set; }
        public Dictionary<string, Building> trophy_roomDictionary { get; set; }
        public Dictionary<string, Building> your_profileDictionary { get; set; }
        public Dictionary<string, Building> analytics_centerDictionary { get; set; }
        /// <summary>
        /// The only dictionary of SocialBuilding instead of Building, and it pairs with
        /// marketing_tools. Its entries read social_network_id as int and building_level as string.
        /// </summary>
        public Dictionary<string, SocialBuilding> marketing_toolsDictionary { get; set; }
    }

    public class Data
    {
        [JsonProperty(PropertyName = "code", Required = Required.Default)]
        public int code { get; set; }

        [JsonProperty(PropertyName = "message", Required = Required.Default)]
        public string message { get; set; }

        [JsonProperty(PropertyName = "items", Required = Required.Default)]
        public Items items { get; set; }

        /// <summary>
        /// The JSON key comes from the attribute, not from the property name, so
        /// buidling_list_items must match the wire key exactly or the list stays null.
        /// </summary>
        [JsonProperty(PropertyName = "buidling_list_items", Required = Required.Default)]
        public List<Building> buidlingList { get; set; }
    }

    /// <summary>
    /// Every property ignores JSON null. A null building_id or building_level leaves 0 instead of
    /// failing the int conversion, and null strings or objects stay null.
    /// </summary>
    public class Building
    {
        [JsonProperty(PropertyName = "building_id", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int building_id { get; set; }

        [JsonProperty(PropertyName = "name", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }

        /// <summary>
        /// Kept as string here but as int in SocialBuilding. Newtonsoft.Json converts a numeric
        /// string into that int field, while a non-numeric one fails there.
        /// </summary>
        [JsonProperty(PropertyName = "social_network_id", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string social_network_id { get; set; }

        [JsonProperty(PropertyName = "building_level", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int building_level { get; set; }

        /// <summary>
        /// Read from the JSON key world_map_ceil_id as it stands; the update request sends the same
        /// key.
        /// </summary>
        [JsonProperty(PropertyName = "world_map_ceil_id", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string world_map_ceil_id { get; set; }

        [JsonProperty(PropertyName = "social_network_info", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public SocialNetworkInfo social_network_info { get; set; }

        [JsonProperty(PropertyName = "qualifiers", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public Qualifiers qualifiers { get; set; }
    }

    /// <summary>
    /// All three counts are strings as sent, so callers must parse them before doing arithmetic.
    /// </summary>
    public class SocialNetworkInfo
    {
        [JsonProperty(PropertyName = "nof_friends", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string nof_friends { get; set; }

        [JsonProperty(PropertyName = "nof_followers", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string nof_followers { get; set; }

        [JsonProperty(PropertyName = "unique_visitors", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string unique_visitors { get; set; }
    }

    /// <summary>
    /// Uses the same keys as Building, but social_network_id is int, building_level is string and
    /// qualifiers narrows to QualifiersSocial. The two classes are therefore not interchangeable
    /// for the same JSON.
    /// </summary>
    public class SocialBuilding
    {
        [JsonProperty(PropertyName = "building_id", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int building_id { get; set; }

        [JsonProperty(PropertyName = "name", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string name { get; set; }

        [JsonProperty(PropertyName = "social_network_id", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int social_network_id { get; set; }

        /// <summary>
        /// Newtonsoft.Json turns a numeric JSON value here into its text form, so 3 and "3" both
        /// read as the string 3.
        /// </summary>
        [JsonProperty(PropertyName = "building_level", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string building_level { get; set; }

        [JsonProperty(PropertyName = "world_map_ceil_id", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string world_map_ceil_id { get; set; }

        [JsonProperty(PropertyName = "social_network_info", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public SocialNetworkInfo social_network_info { get; set; }

        /// <summary>
        /// Only level_grown_up is mapped. Under default serializer settings, nof_recipients_max or
        /// margin in a marketing-tools entry are skipped.
        /// </summary>
        [JsonProperty(PropertyName = "qualifiers", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public QualifiersSocial qualifiers { get; set; }
    }

    /// <summary>
    /// Each qualifier is its own object keyed by name. A missing one stays null, so callers check
    /// it before reading value.
    /// </summary>
    public class Qualifiers
    {
        [JsonProperty(PropertyName = "nof_recipients_max", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public NumberOfRecipientsMax nof_recipients_max { get; set; }

        [JsonProperty(PropertyName = "margin", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public Margin margin { get; set; }

        [JsonProperty(PropertyName = "level_grown_up", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public LevelGrownUp level_grown_up { get; set; }
    }

    /// <summary>
    /// Has the same three fields as Margin and LevelGrownUp but is a separate class, so a change
    /// here does not carry over to them.
    /// </summary>
    public class NumberOfRecipientsMax
    {
        [JsonProperty(PropertyName = "qualifier_id", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int qualifier_id { get; set; }

        [JsonProperty(PropertyName = "value", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string value { get; set; }

        /// <summary>
        /// Read as int while value stays a string, so the adjustable flag compares as a number and
        /// the value as text.
        /// </summary>
        [JsonProperty(PropertyName = "is_adjustable_by_user", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int is_adjustable_by_user { get; set; }
    }

    public class Margin
    {
        [JsonProperty(PropertyName = "qualifier_id", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int qualifier_id { get; set; }

        [JsonProperty(PropertyName = "value", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string value { get; set; }

        [JsonProperty(PropertyName = "is_adjustable_by_user", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int is_adjustable_by_user { get; set; }
    }

    public class LevelGrownUp
    {
        [JsonProperty(PropertyName = "qualifier_id", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int qualifier_id { get; set; }

        [JsonProperty(PropertyName = "value", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string value { get; set; }

        [JsonProperty(PropertyName = "is_adjustable_by_user", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public int is_adjustable_by_user { get; set; }
    }

    /// <summary>
    /// Narrow form used by SocialBuilding. It reuses LevelGrownUp, so the level qualifier reads the
    /// same in both building kinds.
    /// </summary>
    public class QualifiersSocial
    {
        [JsonProperty(PropertyName = "level_grown_up", Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public LevelGrownUp level_grown_up { get; set; }
    }
}
