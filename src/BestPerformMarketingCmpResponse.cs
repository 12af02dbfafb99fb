/*
 * Maps one row of a JSON analytics report into typed fields: a labelled row's visit, action,
 * bounce and conversion totals, plus an optional list of child rows under the subtable key that
 * repeat the same counters. Deserializing fills only the keys that are present, so absent ones
 * stay null for strings and 0 for integers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class BestPerformMarketingCmpResponse
{
    [JsonProperty("result", NullValueHandling = NullValueHandling.Ignore)]
    public string result { get; set; }

    [JsonProperty("label", NullValueHandling = NullValueHandling.Ignore)]
    public string label { get; set; }

    /// <summary>
    /// NullValueHandling.Ignore on an int means a JSON null is skipped instead of failing to
    /// convert, so the field keeps 0; when serializing, an int is never null and is always written.
    /// </summary>
    [JsonProperty("nb_visits", NullValueHandling = NullValueHandling.Ignore)]
    public int nb_visits { get; set; }

    [JsonProperty("nb_actions", NullValueHandling = NullValueHandling.Ignore)]
    public int nb_actions { get; set; }

    [JsonProperty("max_actions", NullValueHandling = NullValueHandling.Ignore)]
    public int max_actions { get; set; }

    [JsonProperty("sum_visit_length", NullValueHandling = NullValueHandling.Ignore)]
    public int sum_visit_length { get; set; }

    [JsonProperty("bounce_count", NullValueHandling = NullValueHandling.Ignore)]
    public int bounce_count { get; set; }

    [JsonProperty("nb_visits_converted", NullValueHandling = NullValueHandling.Ignore)]
    public int nb_visits_converted { get; set; }

    [JsonProperty("sum_daily_nb_uniq_visitors", NullValueHandling = NullValueHandling.Ignore)]
    public int sum_daily_nb_uniq_visitors { get; set; }

    [JsonProperty("sum_daily_nb_users", NullValueHandling = NullValueHandling.Ignore)]
    public int sum_daily_nb_users { get; set; }

    /// <summary>
    /// Left at 0 when the key is missing or null, so a real 0 cannot be told apart from an absent
    /// id.
    /// </summary>
    [JsonProperty("idsubdatatable", NullValueHandling = NullValueHandling.Ignore)]
    public int idsubdatatable { get; set; }

    [JsonProperty("segment", NullValueHandling = NullValueHandling.Ignore)]
    public string segment { get; set; }

    /// <summary>
    /// Null, not an empty list, when the JSON has no subtable key, so callers must check before
    /// iterating.
    /// </summary>
    [JsonProperty("subtable", NullValueHandling = NullValueHandling.Ignore)]
    public List<Subtable> subtable { get; set; }

    /// <summary>
    /// Child row holding the parent's counters but no result, id, segment or subtable of its own,
    /// so deeper levels in the JSON are not read.
    /// </summary>
    public class Subtable
    {
        [JsonProperty("label", NullValueHandling = NullValueHandling.Ignore)]
        public string label { get; set; }

        [JsonProperty("nb_visits", NullValueHandling = NullValueHandling.Ignore)]
        public int nb_visits { get; set; }

        [JsonProperty("nb_actions", NullValueHandling = NullValueHandling.Ignore)]
        public int nb_actions { get; set; }

        [JsonProperty("max_actions", NullValueHandling = NullValueHandling.Ignore)]
        public int max_actions { get; set; }

        [JsonProperty("sum_visit_length", NullValueHandling = NullValueHandling.Ignore)]
        public int sum_visit_length { get; set; }

        [JsonProperty("bounce_count", NullValueHandling = NullValueHandling.Ignore)]
        public int bounce_count { get; set; }

        [JsonProperty("nb_visits_converted", NullValueHandling = NullValueHandling.Ignore)]
        public int nb_visits_converted { get; set; }

        [JsonProperty("sum_daily_nb_uniq_visitors", NullValueHandling = NullValueHandling.Ignore)]
        public int sum_daily_nb_uniq_visitors { get; set; }

        [JsonProperty("sum_daily_nb_users", NullValueHandling = NullValueHandling.Ignore)]
        public int sum_daily_nb_users { get; set; }
    }
}
