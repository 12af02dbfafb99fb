/*
 * Carries a shop's name, font styling, logo and theme ids as JSON, plus nested category and
 * subcategory choices. NullValueHandling.Ignore on the top-level properties makes Json.NET omit
 * any that are still null, so a caller sets only what it wants written. For example, Name = "A"
 * with the rest null serializes to {"name":"A"}.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class InitialShop
{
    [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
    public string Name { get; set; }

    [JsonProperty("font_name", NullValueHandling = NullValueHandling.Ignore)]
    public string FontName { get; set; }

    [JsonProperty("font_color_hex", NullValueHandling = NullValueHandling.Ignore)]
    public string FontColorHex { get; set; }

    [JsonProperty("is_font_stroke_used", NullValueHandling = NullValueHandling.Ignore)]
    public string IsFontStrokeUsed { get; set; }

    [JsonProperty("font_stroke_color_hex", NullValueHandling = NullValueHandling.Ignore)]
    public string FontStrokeColorHex { get; set; }

    [JsonProperty("font_stroke_size", NullValueHandling = NullValueHandling.Ignore)]
    public string FontStrokeSize { get; set; }

    [JsonProperty("logo_content_item_id", NullValueHandling = NullValueHandling.Ignore)]
    public string LogoContentItemId { get; set; }

    [JsonProperty("theme_wp_id", NullValueHandling = NullValueHandling.Ignore)]
    public string theme_wp_id { get; set; }

    /// <summary>
    /// JsonIgnore takes precedence over the JsonProperty below, so categories is neither written
    /// nor read by Json.NET and lives only in memory.
    /// </summary>
    [JsonIgnore]
    [JsonProperty("categories", Required = Required.Default,NullValueHandling = NullValueHandling.Ignore)]
    public List<CategoryChooseData> categories { get; set; }
    #region subclasses

    public class CategoryChooseData
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }

        /// <summary>
        /// An int, so Ignore never applies to it: isDelete is always written, and is 0 when unset.
        /// </summary>
        [JsonProperty("isDelete", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int isDelete { get; set; }

        [JsonProperty("subCategories", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<SubCategoryChooseData> subCategories { get; set; }
    }

    public class SubCategoryChooseData
    {
        /// <summary>
        /// Has no NullValueHandling, so a null id is still written as "id": null, while a null
        /// marginality_coof is left out.
        /// </summary>
        [JsonProperty("id", Required = Required.Default)]
        public string id { get; set; }

        [JsonProperty("marginality_coof",NullValueHandling = NullValueHandling.Ignore)]
        public string marginality_coof { get; set; }

        [JsonProperty("isDelete", Required = Required.Default)]
        public int isDelete { get; set; }
    }

    #endregion
}
