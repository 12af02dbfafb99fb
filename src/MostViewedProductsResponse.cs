/*
 * Models one row of a three-level analytics report for Json.NET. A top-level row can hold a
 * subtable list of Subtable rows, and each Subtable can hold a subtable list of Subtable2 rows;
 * Subtable2 has no subtable property, so the tree stops there. The levels share most key names but
 * not their C# types, so code that reads a metric must know which level it is on. Every property
 * uses NullValueHandling.Ignore: a null or missing key leaves the default (0 for int, null for
 * string, object and int?) instead of failing, and nulls are dropped when serializing.
 */
using System.Collections.Generic;


public class MostViewedProductsResponse
{
	
	/// <summary>
	/// Filled from its own key; nothing in this class ties label to url or segment.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "label", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string label { get; set; } 
	
	/// <summary>
	/// A plain int, so a missing or null count reads as 0 and can't be told apart from a real zero;
	/// compare sum_daily_nb_uniq_visitors below, which is int? and stays null when absent.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int nb_visits { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_hits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int nb_hits { get; set; } 
	
	/// <summary>
	/// A JSON number outside the Int32 range makes Json.NET throw here rather than wrap around.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_time_spent", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int sum_time_spent { get; set; } 
	
	/// <summary>
	/// Typed as object, so it holds whatever Json.NET builds for an untyped target: a boxed
	/// primitive for a scalar, or a JObject or JArray for nested JSON. Check the runtime type
	/// before converting it.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_hits_with_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public object nb_hits_with_time_generation { get; set; } 
	
	/// <summary>
	/// A string, so a numeric JSON value is stored as its text and must be parsed before any
	/// arithmetic.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "min_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string min_time_generation { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "max_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string max_time_generation { get; set; } 
	
	/// <summary>
	/// Like the other object-typed entry_ and exit_ fields that follow, its runtime type depends on
	/// the JSON token, and a null or absent key leaves it null.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "exit_nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public object exit_nb_visits { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public object entry_nb_visits { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_nb_actions", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public object entry_nb_actions { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_sum_visit_length", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public object entry_sum_visit_length { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_bounce_count", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public object entry_bounce_count { get; set; } 
	
	/// <summary>
	/// An int, while avg_time_generation further down is a double, so the two averages can't be
	/// handled as the same type.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "avg_time_on_page", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int avg_time_on_page { get; set; } 
	
	/// <summary>
	/// Kept as text exactly as the reply writes it, so callers must parse it themselves before
	/// comparing or summing rates; exit_rate below works the same way.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "bounce_rate", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string bounce_rate { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "exit_rate", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string exit_rate { get; set; } 
	
	/// <summary>
	/// A double, so both integer and fractional JSON numbers fit; a missing key leaves 0.0, which
	/// looks the same as a real zero.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "avg_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public double avg_time_generation { get; set; } 
	
	/// <summary>
	/// Filled independently of subtable, so a row can carry this number without any embedded
	/// subtable list; an absent key leaves 0.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "idsubdatatable", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int idsubdatatable { get; set; } 
	
	/// <summary>
	/// The second level of the tree: null unless this row's JSON embeds a subtable array, so check
	/// for null before iterating.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "subtable", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public List<Subtable> subtable { get; set; } 
	
	/// <summary>
	/// Nullable, unlike nb_visits, so a missing value stays null; Subtable2 declares the same key
	/// as a plain int, where absence reads as 0.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public int? sum_daily_nb_uniq_visitors { get; set; } 
	
	/// <summary>
	/// A string here and in Subtable but object in Subtable2, so one piece of code can't read it
	/// the same way at all three levels.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_entry_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string sum_daily_entry_nb_uniq_visitors { get; set; } 
	
	/// <summary>
	/// A string only at this level; Subtable and Subtable2 both declare it as object.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_exit_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string sum_daily_exit_nb_uniq_visitors { get; set; } 
	
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "url", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string url { get; set; } 
	
	/// <summary>
	/// Only the top level declares segment, so a segment key inside a nested row isn't bound, and
	/// under default serializer settings it is skipped.
	/// </summary>
	[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "segment", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	public string segment { get; set; } 
	

	/// <summary>
	/// The third and last level: it has neither subtable nor idsubdatatable, so JSON nested below
	/// this point isn't bound. It is declared before Subtable, which C# allows because the order of
	/// nested types doesn't matter.
	/// </summary>
	public class Subtable2
	{

		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "label", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string label { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int nb_visits { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_hits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int nb_hits { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_time_spent", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int sum_time_spent { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_hits_with_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object nb_hits_with_time_generation { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "min_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string min_time_generation { get; set; } 
	
		/// <summary>
		/// A string at this level, like min_time_generation beside it, while Subtable types the
		/// same key as object.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "max_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string max_time_generation { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "exit_nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object exit_nb_visits { get; set; } 
	
		/// <summary>
		/// A plain int here, so a missing value reads as 0, while both outer levels use int? and
		/// keep null.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int sum_daily_nb_uniq_visitors { get; set; } 
	
		/// <summary>
		/// An object here and in Subtable, against a string at the top level.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_exit_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object sum_daily_exit_nb_uniq_visitors { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object entry_nb_visits { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_nb_actions", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object entry_nb_actions { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_sum_visit_length", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object entry_sum_visit_length { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_bounce_count", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object entry_bounce_count { get; set; } 
	
		/// <summary>
		/// An object at this level, though both outer levels type this key as string.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_entry_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object sum_daily_entry_nb_uniq_visitors { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "avg_time_on_page", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int avg_time_on_page { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "bounce_rate", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string bounce_rate { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "exit_rate", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string exit_rate { get; set; } 
	
		/// <summary>
		/// A double at all three levels, so this is one metric whose type is the same wherever it
		/// is read.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "avg_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double avg_time_generation { get; set; } 
	
		/// <summary>
		/// Filled only from this row's own url key; it isn't joined to the parent row's url.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "url", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string url { get; set; } 
	
		

	}






	/// <summary>
	/// The second level: it repeats the top-level row without segment, and its own subtable list
	/// holds Subtable2 rows as the final step.
	/// </summary>
	public class Subtable
	{

		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "label", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string label { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int nb_visits { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_hits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int nb_hits { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_time_spent", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int sum_time_spent { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "nb_hits_with_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object nb_hits_with_time_generation { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "min_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string min_time_generation { get; set; } 
	
		/// <summary>
		/// Typed as object, though min_time_generation beside it, and this key at both other
		/// levels, are strings, so a numeric reply value arrives boxed rather than as text.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "max_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object max_time_generation { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "exit_nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object exit_nb_visits { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_nb_visits", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object entry_nb_visits { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_nb_actions", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object entry_nb_actions { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_sum_visit_length", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object entry_sum_visit_length { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "entry_bounce_count", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object entry_bounce_count { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "avg_time_on_page", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int avg_time_on_page { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "bounce_rate", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string bounce_rate { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "exit_rate", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string exit_rate { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "avg_time_generation", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public double avg_time_generation { get; set; } 
	
		/// <summary>
		/// Declared here and at the top level but not in Subtable2, so only the first two levels
		/// carry this value.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "idsubdatatable", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int idsubdatatable { get; set; } 
	
		/// <summary>
		/// Null unless the reply nests a third level; its elements bind to Subtable2, which ends
		/// the chain.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "subtable", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public List<Subtable2> subtable { get; set; } 
	
		/// <summary>
		/// Nullable as at the top level, so absence stays distinguishable from 0.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? sum_daily_nb_uniq_visitors { get; set; } 
	
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_entry_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string sum_daily_entry_nb_uniq_visitors { get; set; } 
	
		/// <summary>
		/// An object here, as in Subtable2, but a string at the top level.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "sum_daily_exit_nb_uniq_visitors", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public object sum_daily_exit_nb_uniq_visitors { get; set; } 
	
		/// <summary>
		/// Filled only from this row's url key, with no link to the parent row's url.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "url", Required  = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string url { get; set; } 
	
		

	}

}
