/*
 * Models the JSON body of a reference-book reply so that Newtonsoft.Json can fill it. The root
 * object carries a data wrapper and a types list. data holds code, message and a refbooks object,
 * and refbooks holds one list or dictionary for each kind of reference entry. Each JsonProperty
 * attribute binds a C# property to an exact JSON key, so the JSON keys must match the PropertyName
 * strings while the C# names are free to differ. Nothing is computed here, and any key missing
 * from the JSON leaves its property at its default: null for lists, strings, dictionaries and
 * object fields, and zero for numbers.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Json.NET also binds the public properties inherited from BaseResponse against this same root
/// object.
/// </summary>
public class BaseRefBookResponse : BaseResponse
{
    /// <summary>
    /// Required.Default, used throughout, makes the key optional and accepts null; a missing or
    /// null data leaves this property null, so readers must check it before reaching code, message
    /// or refbooks.
    /// </summary>
    [JsonProperty (PropertyName = "data", Required = Required.Default)]
    public BaseRefBookResponse.Data data {
        get;
        set;
    }
    /// <summary>
    /// How each element is converted is left to Json.NET's handling of RefBookEnum; a missing or
    /// null types key leaves the list null rather than empty.
    /// </summary>
    [JsonProperty (PropertyName = "types", Required = Required.Default)]
    public List<RefBookEnum> types {
        get;
        set;
    }
    #region subclasses
    /// <summary>
    /// Inner wrapper under the data key; code and message sit at this level beside refbooks, not at
    /// the root.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// code is a non-nullable int without NullValueHandling.Ignore, so an absent key gives 0,
        /// but an explicit JSON null fails conversion and raises a serialization error.
        /// </summary>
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
        [JsonProperty (PropertyName = "refbooks", Required = Required.Default)]
        public BaseRefBookResponse.Refbooks refbooks {
            get;
            set;
        }
    }
    /// <summary>
    /// Each property is a separate key under refbooks and is filled on its own, so any subset may
    /// be present. Properties marked NullValueHandling.Ignore skip a JSON null when read and are
    /// left out when null on write; the others take the null and write it back as null.
    /// </summary>
    public class Refbooks
    {
        /// <summary>
        /// Typed as object, err takes whatever JSON shape arrives (a primitive, an object or array
        /// token, or null), so callers must test its runtime type before using it.
        /// </summary>
        [JsonProperty (PropertyName = "err", Required = Required.Default)]
        public object err {
            get;
            set;
        }
    	[JsonProperty (PropertyName = "clipart", Required = Required.Default)]
    	public List<BaseRefBookResponse.Clipart> clipart {
    		get;
    		set;
    	}
    	[JsonProperty (PropertyName = "themes_wp", Required = Required.Default)]
    	public List<BaseRefBookResponse.ThemesWp> themes_wp {
    		get;
    		set;
    	}
        /// <summary>
        /// Both element types carry a group_key string, but nothing here links the building_groups
        /// list to the buildings list; any matching between them is up to the reader.
        /// </summary>
        [JsonProperty(PropertyName = "building_groups", Required = Required.Default)]
        public List<BuildingGroup> building_groups {
            get;
            set;
        }
        [JsonProperty(PropertyName = "buildings", Required = Required.Default)]
        public List<Building> buildings {
            get;
            set;
        }
    	[JsonProperty (PropertyName = "withdrawal_statuses", Required = Required.Default)]
    	public List<BaseRefBookResponse.WithdrawalStatus> withdrawal_statuses {
    		get;
    		set;
    	}
        [JsonProperty (PropertyName = "social_networks", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<BaseRefBookResponse.SocialNetworks> social_networks {
            get;
            set;
        }
        /// <summary>
        /// Two-level map: the outer JSON object's keys each select an inner object whose keys each
        /// map to one BuildingLevel, so building_levels["a"]["b"] reads the entry stored under key
        /// b inside key a. Both key levels stay strings even when the JSON keys look numeric.
        /// </summary>
        [JsonProperty (PropertyName = "building_levels", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, Dictionary<string, BuildingLevel>> building_levels {
            get;
            set;
        }
        [JsonProperty (PropertyName = "domain_zones", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<DomainZone> domain_zones {
            get;
            set;
        }
        [JsonProperty (PropertyName = "languages", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Language> languages {
            get;
            set;
        }
    }
    /// <summary>
    /// id and content_item_id are plain ints without NullValueHandling.Ignore, so a missing key
    /// leaves 0, but a JSON null in either fails deserialization.
    /// </summary>
    public class Clipart
    {
    	[JsonProperty (PropertyName = "id", Required = Required.Default)]
    	public int id {
    		get;
    		set;
    	}
    	[JsonProperty (PropertyName = "content_item_id", Required = Required.Default)]
    	public int content_item_id {
    		get;
    		set;
    	}
    	[JsonProperty (PropertyName = "url", Required = Required.Default)]
    	public string url {
    		get;
    		set;
    	}
    }
    /// <summary>
    /// Unlike Clipart, id is declared as a string here, so comparing it with other ids must be done
    /// as text; additional_ci_urls is also a single string, not a list.
    /// </summary>
    public class ThemesWp
    {
    	[JsonProperty (PropertyName = "id", Required = Required.Default)]
    	public string id {
    		get;
    		set;
    	}
    	[JsonProperty (PropertyName = "name", Required = Required.Default)]
    	public string name {
    		get;
    		set;
    	}
    	[JsonProperty (PropertyName = "description", Required = Required.Default)]
    	public string description {
    		get;
    		set;
    	}
    	[JsonProperty (PropertyName = "content_item_id", Required = Required.Default)]
    	public int content_item_id {
    		get;
    		set;
    	}
    	[JsonProperty (PropertyName = "url", Required = Required.Default)]
    	public string url {
    		get;
    		set;
    	}
    	[JsonProperty (PropertyName = "additional_ci_urls", Required = Required.Default)]
    	public string additional_ci_urls {
    		get;
    		set;
    	}
    	/// <summary>
    	/// category_id is the only property in this class with NullValueHandling.Ignore. For a
    	/// string, a JSON null ends up null either way; the difference is that a null value is left
    	/// out when the object is serialized.
    	/// </summary>
    	[JsonProperty (PropertyName = "category_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    	public string category_id {
    		get;
    		set;
    	}
    }
    public class BuildingGroup
    {
        [JsonProperty(PropertyName = "id", Required = Required.Default)]
        public int id { get; set; }
        [JsonProperty(PropertyName = "group_key", Required = Required.Default)]
        public string group_key { get; set; }
    }
    /// <summary>
    /// parent_id and the six level_N_ci_id fields, levels 0 through 5, are typed object and may
    /// hold any JSON shape or null. social_network_id is int?, so among the int fields it alone
    /// accepts null, while id and is_active are plain ints.
    /// </summary>
    public class Building
    {
        [JsonProperty(PropertyName = "id", Required = Required.Default)]
        public int id { get; set; }
        [JsonProperty(PropertyName = "name", Required = Required.Default)]
        public string name { get; set; }
        [JsonProperty(PropertyName = "parent_id", Required = Required.Default)]
        public object parent_id { get; set; }
        [JsonProperty(PropertyName = "social_network_id", Required = Required.Default)]
        public int? social_network_id { get; set; }
        [JsonProperty(PropertyName = "group_key", Required = Required.Default)]
        public string group_key { get; set; }
        [JsonProperty(PropertyName = "is_active", Required = Required.Default)]
        public int is_active { get; set; }
        [JsonProperty(PropertyName = "level_0_ci_id", Required = Required.Default)]
        public object level_0_ci_id { get; set; }
        [JsonProperty(PropertyName = "level_1_ci_id", Required = Required.Default)]
        public object level_1_ci_id { get; set; }
        [JsonProperty(PropertyName = "level_2_ci_id", Required = Required.Default)]
        public object level_2_ci_id { get; set; }
        [JsonProperty(PropertyName = "level_3_ci_id", Required = Required.Default)]
        public object level_3_ci_id { get; set; }
        [JsonProperty(PropertyName = "level_4_ci_id", Required = Required.Default)]
        public object level_4_ci_id { get; set; }
        [JsonProperty(PropertyName = "level_5_ci_id", Required = Required.Default)]
        public object level_5_ci_id { get; set; }
    }
    public class WithdrawalStatus
    {
        [JsonProperty (PropertyName = "id", Required = Required.Default)]
        public string id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "name", Required = Required.Default)]
        public string name {
            get;
            set;
        }
    }
    /// <summary>
    /// Every property here uses NullValueHandling.Ignore, so a JSON null for id or isDeviceContacts
    /// leaves 0 instead of failing conversion as a plain int would.
    /// </summary>
    public class SocialNetworks
    {
        [JsonProperty (PropertyName = "id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string name {
            get;
            set;
        }
        /// <summary>
        /// The C# name differs from the JSON key is_device_contacts; both reading and writing go
        /// through the attribute, so only the PropertyName string has to match the JSON.
        /// </summary>
        [JsonProperty (PropertyName = "is_device_contacts", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int isDeviceContacts {
            get;
            set;
        }
        /// <summary>
        /// leveling_options (a string) and leveling_options_dictionary (a map of
        /// SocialUpgradeLevel) are read from two distinct keys. Neither is derived from the other
        /// by this code, so one can be filled while the other stays null.
        /// </summary>
        [JsonProperty (PropertyName = "leveling_options", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string leveling_options {
            get;
            set;
        }
        [JsonProperty (PropertyName = "leveling_message_template", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string leveling_message_template {
            get;
            set;
        }
        [JsonProperty (PropertyName = "leveling_options_dictionary", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, SocialUpgradeLevel> leveling_options_dictionary {
            get;
            set;
        }
    }
    /// <summary>
    /// All five int fields are guarded by NullValueHandling.Ignore and default to 0 when absent or
    /// null. The main_qualifier default, min and max values are strings, so any numeric comparison
    /// between them needs parsing first.
    /// </summary>
    public class BuildingLevel
    {
        [JsonProperty (PropertyName = "building_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int building_id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "building_level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int building_level {
            get;
            set;
        }
        [JsonProperty (PropertyName = "upgrade_cost", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int upgrade_cost {
            get;
            set;
        }
        [JsonProperty (PropertyName = "main_qualifier_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int main_qualifier_id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "user_level_id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int user_level_id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "main_qualifier_default_value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string main_qualifier_default_value {
            get;
            set;
        }
        [JsonProperty (PropertyName = "main_qualifier_min_value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string main_qualifier_min_value {
            get;
            set;
        }
        [JsonProperty (PropertyName = "main_qualifier_max_value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string main_qualifier_max_value {
            get;
            set;
        }
        [JsonProperty (PropertyName = "description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string description {
            get;
            set;
        }
    }
    /// <summary>
    /// Holds a single threshold; as the value type of leveling_options_dictionary, it is reached
    /// through that map's string key.
    /// </summary>
    public class SocialUpgradeLevel
    {
        [JsonProperty (PropertyName = "threshold", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int threshold {
            get;
            set;
        }
    }
    /// <summary>
    /// price_usd is a single-precision float, so a JSON value such as 9.99 is stored as the nearest
    /// float, with about seven significant digits; price_sm is an int. is_for_free_after_first_sale
    /// and is_looking_up_also are ints, not bools.
    /// </summary>
    public class DomainZone
    {
        [JsonProperty (PropertyName = "zone", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string zone {
            get;
            set;
        }
        [JsonProperty (PropertyName = "price_sm", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int price_sm {
            get;
            set;
        }
        [JsonProperty (PropertyName = "price_usd", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public float price_usd {
            get;
            set;
        }
        [JsonProperty (PropertyName = "registrar", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string registrar {
            get;
            set;
        }
        [JsonProperty (PropertyName = "is_for_free_after_first_sale", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_for_free_after_first_sale {
            get;
            set;
        }
        [JsonProperty (PropertyName = "is_looking_up_also", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int is_looking_up_also {
            get;
            set;
        }
    }
    /// <summary>
    /// The JSON key is language_shortage, spelled exactly as written; id is an int that stays 0
    /// when missing or null.
    /// </summary>
    public class Language
    {
        [JsonProperty (PropertyName = "id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int id {
            get;
            set;
        }
        [JsonProperty (PropertyName = "language_shortage", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string language_shortage {
            get;
            set;
        }
        [JsonProperty (PropertyName = "name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string name {
            get;
            set;
        }
    }
    #endregion
}
