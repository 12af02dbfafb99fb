/*
 * Exposes the program's localized UI text as read-only static string properties, each tied to one
 * term key, and sends every lookup through a few Get overloads that forward to
 * LocalizationManager.GetTermTranslation. Reading a property calls the one-argument Get. That call
 * asks LocalizationManager for the translation with RTL fixing taken from
 * LocalizationManager.IsRight2Left, a line-length value of 0 and ignoreNumbers false. The class
 * keeps no state and caches nothing, so every read repeats the lookup against whatever language
 * LocalizationManager is set to at that moment. A property's name is only the C# handle; the
 * string literal inside its getter is what chooses the term.
 */
using UnityEngine;

#pragma warning disable 0162
#pragma warning disable 0219

namespace I2.Loc
{
    /// <summary>
    /// Static, so it has no instances and no per-instance data. Callers write
    /// ScriptLocalization.some_property, or call ScriptLocalization.Get with a key string. To add a
    /// term, add one more property of the same one-line shape. The compiler checks the property
    /// name at every call site but never checks the string literal. A mistyped key therefore still
    /// compiles, and it only shows up at run time in whatever GetTermTranslation returns for that
    /// key.
    /// </summary>
    public static class ScriptLocalization
    {
        //----[ Do not delete or change the structure of the following lines ]-------------\\
        public static string Get( string Term )
        {
            // Every property in the class goes through this overload. The RTL flag is read from
            // LocalizationManager.IsRight2Left on each call instead of being fixed. Reading the
            // same term before and after a switch between a left-to-right and a right-to-left
            // language therefore sends a different FixForRTL argument. The last two arguments are
            // pinned to 0 and false here. A caller that needs other values must call a longer
            // overload with the key string, because the properties give no way to pass them.
            return LocalizationManager.GetTermTranslation( Term, LocalizationManager.IsRight2Left, 0, false );
        }
        /// <summary>
        /// Lets the caller set RTL fixing instead of following the current language. Passing false
        /// while a right-to-left language is active asks for the term without that fix, and passing
        /// true in a left-to-right language asks for it anyway. What the fix actually does to the
        /// text is decided inside GetTermTranslation.
        /// </summary>
        public static string Get( string Term, bool FixForRTL )
        {
            // maxLineLengthForRTL and ignoreNumbers keep the same 0 and false as the default
            // overload. This call therefore differs from Get(Term) only when FixForRTL differs
            // from LocalizationManager.IsRight2Left at that moment. Example: with IsRight2Left
            // true, Get(t, true) and Get(t) send exactly the same four arguments.
            return LocalizationManager.GetTermTranslation( Term, FixForRTL, 0, false);
        }
        /// <summary>
        /// Adds a line-length argument that is passed through untouched. The class does no range
        /// check, so a negative or very large value reaches GetTermTranslation as given. Both
        /// shorter overloads always send 0 in this position.
        /// </summary>
        public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL )
        {
            // ignoreNumbers is still false here. Only this overload and the four-argument one can
            // send a non-zero maxLineLengthForRTL, and only the four-argument overload can send
            // ignoreNumbers as true.
            return LocalizationManager.GetTermTranslation( Term, FixForRTL, maxLineLengthForRTL, false );
        }
        /// <summary>
        /// Full pass-through: all four arguments go to GetTermTranslation unchanged and in the same
        /// order. It is the one overload whose result depends on no value chosen inside this class.
        /// Each shorter overload behaves like a call to this one with the missing arguments filled
        /// in as its body shows.
        /// </summary>
        public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers)
		{ 
			// Term is not checked for null or empty here, so what such a call returns is decided
			// entirely by GetTermTranslation.
			return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers );
		}
		//----------------------------------------------------------------------------------\\


        public static string _0 { get { return Get("0"); } }
        /// <summary>
        /// The term key contains a hyphen, which a C# identifier cannot hold, so the property name
        /// uses an underscore in its place. The lookup still uses the hyphenated key. Like every
        /// other property, it returns a string and gets no special handling here.
        /// </summary>
        public static string Baloo_Regular { get { return Get("Baloo-Regular"); } }
        /// <summary>
        /// CCL_Average, CCL_High, CCL_Low and CCL_Medium are four separate terms. This class only
        /// maps names to keys, so choosing which of the four to show for a given level is left to
        /// the caller.
        /// </summary>
        public static string CCL_Average { get { return Get("CCL_Average"); } }
        public static string CCL_High { get { return Get("CCL_High"); } }
        public static string CCL_Low { get { return Get("CCL_Low"); } }
        public static string CCL_Medium { get { return Get("CCL_Medium"); } }
        /// <summary>
        /// The CCL_SI1_ terms and the CCL_SI4_ terms below share a prefix only by naming. The class
        /// has no grouping and no lookup by prefix. Code that wants one of them from a computed key
        /// has to build the full string and call Get itself.
        /// </summary>
        public static string CCL_SI1_HighlyTrendingWorldwide { get { return Get("CCL_SI1_HighlyTrendingWorldwide"); } }
        public static string CCL_SI1_MostPopularonTheWeb { get { return Get("CCL_SI1_MostPopularonTheWeb"); } }
        public static string CCL_SI1_MostlyPopularWithAdultShoppers { get { return Get("CCL_SI1_MostlyPopularWithAdultShoppers"); } }
        public static string CCL_SI1_MostlyPopularWithAdults { get { return Get("CCL_SI1_MostlyPopularWithAdults"); } }
        public static string CCL_SI1_MostlyPopularWithEveryone { get { return Get("CCL_SI1_MostlyPopularWithEveryone"); } }
        public static string CCL_SI1_MostlyPopularWithFemaleShoppers { get { return Get("CCL_SI1_MostlyPopularWithFemaleShoppers"); } }
        public static string CCL_SI1_MostlyPopularWithMaleShoppers { get { return Get("CCL_SI1_MostlyPopularWithMaleShoppers"); } }
        public static string CCL_SI1_Mostviewedontheweb { get { return Get("CCL_SI1_Mostviewedontheweb"); } }
        public static string CCL_SI1_PopularWithEveryone { get { return Get("CCL_SI1_PopularWithEveryone"); } }
        /// <summary>
        /// The three CCL_SI4_ terms are independent keys that differ only in their last word.
        /// Changing one translation leaves the other two as they are.
        /// </summary>
        public static string CCL_SI4_AverageShoppingCart { get { return Get("CCL_SI4_AverageShoppingCart"); } }
        public static string CCL_SI4_ExpensiveShoppingCart { get { return Get("CCL_SI4_ExpensiveShoppingCart"); } }
        public static string CCL_SI4_ModerateShoppingCart { get { return Get("CCL_SI4_ModerateShoppingCart"); } }
        /// <summary>
        /// The property name holds only the opening words of a much longer key written with spaces,
        /// and the getter passes the whole key, spaces included. Renaming the property leaves the
        /// lookup unchanged. Shortening, trimming or reformatting the literal would request a
        /// different term.
        /// </summary>
        public static string Hello__I_m_Kelly__I_m_here_to_help_you_get_started { get { return Get("Hello  I m Kelly  I m here to help you get started Hello  I m Kelly  I m here to help you get started Hello  I m Kelly  I m here to help you get started Hello  I m Kelly  I m here to help you get started Hello  I m Kelly  I m here to help you get started"); } }
        /// <summary>
        /// SA_ terms come in sets that share a number, such as SA_10_NAME and SA_10_DESCRIPTION.
        /// Each is an independent lookup, so showing a name with its description takes two reads.
        /// The two texts can come from different languages only if the language changes between
        /// those reads.
        /// </summary>
        public static string SA_10_DESCRIPTION { get { return Get("SA_10_DESCRIPTION"); } }
        public static string SA_10_NAME { get { return Get("SA_10_NAME"); } }
        public static string SA_11_DESCRIPTION { get { return Get("SA_11_DESCRIPTION"); } }
        public static string SA_11_NAME { get { return Get("SA_11_NAME"); } }
        public static string SA_12_DESCRIPTION { get { return Get("SA_12_DESCRIPTION"); } }
        public static string SA_12_NAME { get { return Get("SA_12_NAME"); } }
        public static string SA_13_DESCRIPTION { get { return Get("SA_13_DESCRIPTION"); } }
        public static string SA_13_NAME { get { return Get("SA_13_NAME"); } }
        public static string SA_14_DESCRIPTION { get { return Get("SA_14_DESCRIPTION"); } }
        public static string SA_14_NAME { get { return Get("SA_14_NAME"); } }
        public static string SA_15_DESCRIPTION { get { return Get("SA_15_DESCRIPTION"); } }
        public static string SA_15_NAME { get { return Get("SA_15_NAME"); } }
        /// <summary>
        /// SA_1 to SA_5 each also have a CATEGORY term, while SA_6 to SA_15 have only NAME and
        /// DESCRIPTION. A caller that loops over the numbers and composes SA_n_CATEGORY keys for
        /// Get will find a matching property for only the first five.
        /// </summary>
        public static string SA_1_CATEGORY { get { return Get("SA_1_CATEGORY"); } }
        public static string SA_1_DESCRIPTION { get { return Get("SA_1_DESCRIPTION"); } }
        public static string SA_1_NAME { get { return Get("SA_1_NAME"); } }
        public static string SA_2_CATEGORY { get { return Get("SA_2_CATEGORY"); } }
        public static string SA_2_DESCRIPTION { get { return Get("SA_2_DESCRIPTION"); } }
        public static string SA_2_NAME { get { return Get("SA_2_NAME"); } }
        public static string SA_3_CATEGORY { get { return Get("SA_3_CATEGORY"); } }
        public static string SA_3_DESCRIPTION { get { return Get("SA_3_DESCRIPTION"); } }
        public static string SA_3_NAME { get { return Get("SA_3_NAME"); } }
        public static string SA_4_CATEGORY { get { return Get("SA_4_CATEGORY"); } }
        public static string SA_4_DESCRIPTION { get { return Get("SA_4_DESCRIPTION"); } }
        public static string SA_4_NAME { get { return Get("SA_4_NAME"); } }
        public static string SA_5_CATEGORY { get { return Get("SA_5_CATEGORY"); } }
        public static string SA_5_DESCRIPTION { get { return Get("SA_5_DESCRIPTION"); } }
        public static string SA_5_NAME { get { return Get("SA_5_NAME"); } }
        public static string SA_6_DESCRIPTION { get { return Get("SA_6_DESCRIPTION"); } }
        public static string SA_6_NAME { get { return Get("SA_6_NAME"); } }
        public static string SA_7_DESCRIPTION { get { return Get("SA_7_DESCRIPTION"); } }
        public static string SA_7_NAME { get { return Get("SA_7_NAME"); } }
        public static string SA_8_DESCRIPTION { get { return Get("SA_8_DESCRIPTION"); } }
        public static string SA_8_NAME { get { return Get("SA_8_NAME"); } }
        public static string SA_9_DESCRIPTION { get { return Get("SA_9_DESCRIPTION"); } }
        public static string SA_9_NAME { get { return Get("SA_9_NAME"); } }
        /// <summary>
        /// SmallFont, like Baloo_Regular above and ariblk below, goes through the same Get as any
        /// text term and comes back as a string. The class gives these terms no separate handling.
        /// </summary>
        public static string SmallFont { get { return Get("SmallFont"); } }
        /// <summary>
        /// Each analytics tracking term here comes in a _description and a _hint form, and the same
        /// pairing appears below under two other prefixes. They are looked up separately, so a
        /// screen that shows both reads two properties.
        /// </summary>
        public static string adword_analytics_track_description { get { return Get("adword_analytics_track_description"); } }
        public static string adword_analytics_track_hint { get { return Get("adword_analytics_track_hint"); } }
        /// <summary>
        /// The after_ terms are keyed by the moment they belong to. Number suffixes such as _2 are
        /// part of the key text itself and are not added by the class.
        /// after_clicking_the_template_2 therefore looks up exactly that key, not a second variant
        /// of the unnumbered one.
        /// </summary>
        public static string after_clicking_post_api_tower_notnative { get { return Get("after_clicking_post_api_tower_notnative"); } }
        public static string after_clicking_the_template { get { return Get("after_clicking_the_template"); } }
        public static string after_clicking_the_template_2 { get { return Get("after_clicking_the_template_2"); } }
        public static string after_connect_phone_tutorial { get { return Get("after_connect_phone_tutorial"); } }
        public static string after_message_is_sent { get { return Get("after_message_is_sent"); } }
        public static string after_message_is_sent_2 { get { return Get("after_message_is_sent_2"); } }
        public static string after_swiping_in_building { get { return Get("after_swiping_in_building"); } }
        /// <summary>
        /// The property name stops short of the key, which goes on past the point where the name
        /// ends, and the full key is in the literal. When searching the code for a term key, search
        /// the literals, because names cut like this one will not contain the whole key.
        /// </summary>
        public static string after_the_building_construction_is_finished_kelly_ { get { return Get("after_the_building_construction_is_finished_kelly_says"); } }
        public static string after_the_store_building_is_opened { get { return Get("after_the_store_building_is_opened"); } }
        public static string after_the_store_building_is_opened_2 { get { return Get("after_the_store_building_is_opened_2"); } }
        /// <summary>
        /// Airport terms: one building name, one empty-state message and several _descr terms for
        /// fields. Each is a direct single-key read with no formatting. Any order or tracking
        /// values shown with them must be combined with the text by the caller.
        /// </summary>
        public static string airport_delivery_building_name { get { return Get("airport_delivery_building_name"); } }
        public static string airport_delivery_empty_message { get { return Get("airport_delivery_empty_message"); } }
        public static string airport_delivery_status_descr { get { return Get("airport_delivery_status_descr"); } }
        public static string airport_first_name_descr { get { return Get("airport_first_name_descr"); } }
        public static string airport_last_name_descr { get { return Get("airport_last_name_descr"); } }
        public static string airport_order_descr { get { return Get("airport_order_descr"); } }
        public static string airport_shipment_address_descr { get { return Get("airport_shipment_address_descr"); } }
        public static string airport_tracking_number_descr { get { return Get("airport_tracking_number_descr"); } }
        /// <summary>
        /// These three sales-amount terms and the analytic_ block after them are spelled as written
        /// in their keys. The property name and the literal agree character for character, so
        /// editing the literal alone would request a different term.
        /// </summary>
        public static string analityc_sales_amount_24_hours { get { return Get("analityc_sales_amount_24_hours"); } }
        public static string analityc_sales_amount_days { get { return Get("analityc_sales_amount_days"); } }
        public static string analityc_sales_amount_lifetime { get { return Get("analityc_sales_amount_lifetime"); } }
        public static string analytic_best_marketing_title { get { return Get("analytic_best_marketing_title"); } }
        /// <summary>
        /// Several analytic_ terms come in pairs: a plain _title and a _title_above_report form.
        /// These are distinct keys, and this class never falls back from one to the other, so
        /// reading one never yields the other's text.
        /// </summary>
        public static string analytic_best_marketing_title_above_report { get { return Get("analytic_best_marketing_title_above_report"); } }
        public static string analytic_center_popup_tap_bar { get { return Get("analytic_center_popup_tap_bar"); } }
        public static string analytic_data_for_chart_not_found_txt { get { return Get("analytic_data_for_chart_not_found_txt"); } }
        public static string analytic_general_title { get { return Get("analytic_general_title"); } }
        public static string analytic_most_view_title { get { return Get("analytic_most_view_title"); } }
        public static string analytic_most_view_title_above_report { get { return Get("analytic_most_view_title_above_report"); } }
        public static string analytic_number_of_unique_title { get { return Get("analytic_number_of_unique_title"); } }
        public static string analytic_number_of_unique_title_above_report { get { return Get("analytic_number_of_unique_title_above_report"); } }
        public static string analytic_salse_amount_title { get { return Get("analytic_salse_amount_title"); } }
        public static string analytic_salse_amount_title_above_report { get { return Get("analytic_salse_amount_title_above_report"); } }
        public static string analytic_second_title { get { return Get("analytic_second_title"); } }
        public static string analytic_top_sales_title { get { return Get("analytic_top_sales_title"); } }
        public static string analytic_top_sales_title_above_report { get { return Get("analytic_top_sales_title_above_report"); } }
        public static string analytic_top_visiting_title { get { return Get("analytic_top_visiting_title"); } }
        public static string analytic_top_visiting_title_above_report { get { return Get("analytic_top_visiting_title_above_report"); } }
        public static string analytic_traffic_source_title { get { return Get("analytic_traffic_source_title"); } }
        public static string analytic_traffic_source_title_above_report { get { return Get("analytic_traffic_source_title_above_report"); } }
        /// <summary>
        /// The analytics_keys_ launch button, save button and title are three separate reads.
        /// Labelling the whole screen in one language means reading all three while that language
        /// is current.
        /// </summary>
        public static string analytics_keys_launch_btn { get { return Get("analytics_keys_launch_btn"); } }
        public static string analytics_keys_save_btn { get { return Get("analytics_keys_save_btn"); } }
        public static string analytics_keys_title { get { return Get("analytics_keys_title"); } }
        /// <summary>
        /// There is one general validation term and one tied to a single service, plus a
        /// save-success term. Which message appears is decided where the validation runs, because
        /// this class only maps names to keys.
        /// </summary>
        public static string analytics_track_key_field_facebook_validation { get { return Get("analytics_track_key_field_facebook_validation"); } }
        public static string analytics_track_key_field_validation { get { return Get("analytics_track_key_field_validation"); } }
        public static string analytics_track_key_save_success { get { return Get("analytics_track_key_save_success"); } }
        public static string ariblk { get { return Get("ariblk"); } }
        /// <summary>
        /// available_for_shop and available_for_sms_newsletter pair with unlocks_for_shop and
        /// unlocks_for_sms_newsletter near the end of the class. The four are independent keys that
        /// share only part of their wording.
        /// </summary>
        public static string available_for_shop { get { return Get("available_for_shop"); } }
        public static string available_for_sms_newsletter { get { return Get("available_for_sms_newsletter"); } }
        /// <summary>
        /// Bank terms cover the withdraw prompt, the log's order statuses, column titles and popup
        /// messages. No amount passes through Get, so any figure shown next to these strings is
        /// joined in by the caller after the read.
        /// </summary>
        public static string bank_enter_the_emount_of_withdraw { get { return Get("bank_enter_the_emount_of_withdraw"); } }
        /// <summary>
        /// There are three order-status terms: completed, processing and rejected. This class has
        /// no switch or enum for statuses, so mapping a status value to one of these properties
        /// happens outside it.
        /// </summary>
        public static string bank_log_order_status_completed { get { return Get("bank_log_order_status_completed"); } }
        public static string bank_log_order_status_processing { get { return Get("bank_log_order_status_processing"); } }
        public static string bank_log_order_status_rejected { get { return Get("bank_log_order_status_rejected"); } }
        public static string bank_log_placeholder_empty { get { return Get("bank_log_placeholder_empty"); } }
        public static string bank_log_status_withdraw { get { return Get("bank_log_status_withdraw"); } }
        public static string bank_log_title_order_id { get { return Get("bank_log_title_order_id"); } }
        public static string bank_log_title_profit { get { return Get("bank_log_title_profit"); } }
        public static string bank_placeholder_paypal_email { get { return Get("bank_placeholder_paypal_email"); } }
        /// <summary>
        /// bank_popup_available_less and bank_popup_less_than_1 are two different messages. The
        /// condition that chooses between them is not part of this class.
        /// </summary>
        public static string bank_popup_available_less { get { return Get("bank_popup_available_less"); } }
        public static string bank_popup_in_progress { get { return Get("bank_popup_in_progress"); } }
        public static string bank_popup_less_than_1 { get { return Get("bank_popup_less_than_1"); } }
        public static string bank_popup_no_email { get { return Get("bank_popup_no_email"); } }
        public static string bank_title_enter_paypal_email { get { return Get("bank_title_enter_paypal_email"); } }
        public static string bank_withdraw_general_error { get { return Get("bank_withdraw_general_error"); } }
        /// <summary>
        /// Error-message terms keyed by a code number. The numbers are part of the keys and are not
        /// contiguous, so codes that are not listed have no property. A caller holding a numeric
        /// code can concatenate be_err_code_ with the number and pass it to Get, which also reaches
        /// terms that have no property here.
        /// </summary>
        public static string be_err_code_1500 { get { return Get("be_err_code_1500"); } }
        public static string be_err_code_1501 { get { return Get("be_err_code_1501"); } }
        public static string be_err_code_2000 { get { return Get("be_err_code_2000"); } }
        public static string be_err_code_2001 { get { return Get("be_err_code_2001"); } }
        public static string be_err_code_2002 { get { return Get("be_err_code_2002"); } }
        public static string be_err_code_2003 { get { return Get("be_err_code_2003"); } }
        public static string be_err_code_2006 { get { return Get("be_err_code_2006"); } }
        public static string be_err_code_2008 { get { return Get("be_err_code_2008"); } }
        public static string be_err_code_2009 { get { return Get("be_err_code_2009"); } }
        public static string be_err_code_2012 { get { return Get("be_err_code_2012"); } }
        public static string be_err_code_2016 { get { return Get("be_err_code_2016"); } }
        public static string be_err_code_2017 { get { return Get("be_err_code_2017"); } }
        public static string be_err_code_2018 { get { return Get("be_err_code_2018"); } }
        public static string be_err_code_2019 { get { return Get("be_err_code_2019"); } }
        public static string be_err_code_2020 { get { return Get("be_err_code_2020"); } }
        public static string be_err_code_2021 { get { return Get("be_err_code_2021"); } }
        public static string be_err_code_2022 { get { return Get("be_err_code_2022"); } }
        public static string be_err_code_2025 { get { return Get("be_err_code_2025"); } }
        public static string be_err_code_2026 { get { return Get("be_err_code_2026"); } }
        public static string be_err_code_2027 { get { return Get("be_err_code_2027"); } }
        public static string be_err_code_2028 { get { return Get("be_err_code_2028"); } }
        public static string be_err_code_2029 { get { return Get("be_err_code_2029"); } }
        public static string be_err_code_2030 { get { return Get("be_err_code_2030"); } }
        public static string be_err_code_2031 { get { return Get("be_err_code_2031"); } }
        public static string be_err_code_2032 { get { return Get("be_err_code_2032"); } }
        public static string be_err_code_2033 { get { return Get("be_err_code_2033"); } }
        public static string be_err_code_2034 { get { return Get("be_err_code_2034"); } }
        public static string be_err_code_2035 { get { return Get("be_err_code_2035"); } }
        public static string be_err_code_2036 { get { return Get("be_err_code_2036"); } }
        public static string be_err_code_2037 { get { return Get("be_err_code_2037"); } }
        public static string be_err_code_2039 { get { return Get("be_err_code_2039"); } }
        public static string be_err_code_2043 { get { return Get("be_err_code_2043"); } }
        public static string be_err_code_2045 { get { return Get("be_err_code_2045"); } }
        public static string be_err_code_2048 { get { return Get("be_err_code_2048"); } }
        public static string be_err_code_2049 { get { return Get("be_err_code_2049"); } }
        public static string be_err_code_2050 { get { return Get("be_err_code_2050"); } }
        public static string be_err_code_2051 { get { return Get("be_err_code_2051"); } }
        public static string be_err_code_2052 { get { return Get("be_err_code_2052"); } }
        public static string be_err_code_2053 { get { return Get("be_err_code_2053"); } }
        public static string be_err_code_2054 { get { return Get("be_err_code_2054"); } }
        public static string be_err_code_2060 { get { return Get("be_err_code_2060"); } }
        public static string be_err_code_2061 { get { return Get("be_err_code_2061"); } }
        public static string be_err_code_2062 { get { return Get("be_err_code_2062"); } }
        public static string be_err_code_2063 { get { return Get("be_err_code_2063"); } }
        public static string be_err_code_2073 { get { return Get("be_err_code_2073"); } }
        public static string be_err_code_2077 { get { return Get("be_err_code_2077"); } }
        public static string be_err_code_2101 { get { return Get("be_err_code_2101"); } }
        public static string be_err_code_2102 { get { return Get("be_err_code_2102"); } }
        public static string be_err_code_2200 { get { return Get("be_err_code_2200"); } }
        public static string be_err_code_2600 { get { return Get("be_err_code_2600"); } }
        public static string be_err_code_2700 { get { return Get("be_err_code_2700"); } }
        public static string be_err_code_2750 { get { return Get("be_err_code_2750"); } }
        public static string be_err_code_2800 { get { return Get("be_err_code_2800"); } }
        public static string be_err_code_2900 { get { return Get("be_err_code_2900"); } }
        /// <summary>
        /// Last of the code terms. The list runs in ascending numeric order, but the position of a
        /// property has no effect on lookups, so the order only helps reading.
        /// </summary>
        public static string be_err_code_3000 { get { return Get("be_err_code_3000"); } }
        /// <summary>
        /// Body, cancel and confirm terms for the language-change confirmation; its title is under
        /// title_confirm_languages_settings_change. Every property re-reads its term, so once
        /// LocalizationManager's language changes, the next read of each returns text for the new
        /// language. A string already handed to a UI element keeps the old text until it is read
        /// again.
        /// </summary>
        public static string body_confirm_languages_settings_change { get { return Get("body_confirm_languages_settings_change"); } }
        public static string btn_cancel_languages_settings_change { get { return Get("btn_cancel_languages_settings_change"); } }
        public static string btn_confirm_languages_settings_change { get { return Get("btn_confirm_languages_settings_change"); } }
        /// <summary>
        /// Connected and disconnected are separate terms. A toggle label must read the matching
        /// property each time the state flips, because neither returned string changes by itself.
        /// </summary>
        public static string btn_settings_social_connected { get { return Get("btn_settings_social_connected"); } }
        public static string btn_settings_social_disconnected { get { return Get("btn_settings_social_disconnected"); } }
        public static string buidling_upgrade_success_txt { get { return Get("buidling_upgrade_success_txt"); } }
        public static string buildung_upgrade_main_question_txt { get { return Get("buildung_upgrade_main_question_txt"); } }
        /// <summary>
        /// Button labels. Where a button has two states, each state has its own term, such as
        /// _choose and _chosen, and the class never derives one from the other.
        /// </summary>
        public static string button_academy_back { get { return Get("button_academy_back"); } }
        public static string button_bank_edit { get { return Get("button_bank_edit"); } }
        public static string button_bank_withdraw_money { get { return Get("button_bank_withdraw_money"); } }
        /// <summary>
        /// This pair shows the two-state pattern. A caller showing the selected state must read the
        /// _chosen property. Reading _choose gives the unselected label whatever the player has
        /// picked, because the class has no notion of selection.
        /// </summary>
        public static string button_choose_products_choose { get { return Get("button_choose_products_choose"); } }
        public static string button_choose_products_chosen { get { return Get("button_choose_products_chosen"); } }
        public static string button_choose_store_category_choose { get { return Get("button_choose_store_category_choose"); } }
        public static string button_choose_store_category_chosen { get { return Get("button_choose_store_category_chosen"); } }
        public static string button_choose_store_name_confirm { get { return Get("button_choose_store_name_confirm"); } }
        public static string button_choose_store_template_choose { get { return Get("button_choose_store_template_choose"); } }
        public static string button_choose_store_template_chosen { get { return Get("button_choose_store_template_chosen"); } }
        public static string button_daily_bonus_collect { get { return Get("button_daily_bonus_collect"); } }
        public static string button_finalize_register_and_start { get { return Get("button_finalize_register_and_start"); } }
        /// <summary>
        /// The _2 variant is a separate key. The class has no link between a term and its numbered
        /// variant, so each one is translated and read independently.
        /// </summary>
        public static string button_in_list_of_contacts { get { return Get("button_in_list_of_contacts"); } }
        public static string button_in_list_of_contacts_2 { get { return Get("button_in_list_of_contacts_2"); } }
        public static string button_inbox_compose { get { return Get("button_inbox_compose"); } }
        public static string button_inbox_reply { get { return Get("button_inbox_reply"); } }
        public static string button_inbox_send_message { get { return Get("button_inbox_send_message"); } }
        public static string button_kelly_build_building { get { return Get("button_kelly_build_building"); } }
        public static string button_marketing_actions_search { get { return Get("button_marketing_actions_search"); } }
        public static string button_marketing_actions_search_items { get { return Get("button_marketing_actions_search_items"); } }
        public static string button_newsletter_add { get { return Get("button_newsletter_add"); } }
        public static string button_newsletter_add_collection_and_send { get { return Get("button_newsletter_add_collection_and_send"); } }
        /// <summary>
        /// autoselect and autoselected here, and select and selected below, follow the two-state
        /// pattern for the newsletter contact list. The SMS contact list has its own copies under
        /// button_sms_contacts_. The two lists share no keys, so editing one list's terms leaves
        /// the other's unchanged.
        /// </summary>
        public static string button_newsletter_autoselect { get { return Get("button_newsletter_autoselect"); } }
        public static string button_newsletter_autoselected { get { return Get("button_newsletter_autoselected"); } }
        public static string button_newsletter_connected { get { return Get("button_newsletter_connected"); } }
        public static string button_newsletter_disconnect { get { return Get("button_newsletter_disconnect"); } }
        public static string button_newsletter_done { get { return Get("button_newsletter_done"); } }
        public static string button_newsletter_gmail { get { return Get("button_newsletter_gmail"); } }
        public static string button_newsletter_list_of_contacts { get { return Get("button_newsletter_list_of_contacts"); } }
        public static string button_newsletter_message_back { get { return Get("button_newsletter_message_back"); } }
        public static string button_newsletter_phone { get { return Get("button_newsletter_phone"); } }
        public static string button_newsletter_promote_your_store { get { return Get("button_newsletter_promote_your_store"); } }
        public static string button_newsletter_resend_message { get { return Get("button_newsletter_resend_message"); } }
        public static string button_newsletter_search { get { return Get("button_newsletter_search"); } }
        public static string button_newsletter_select { get { return Get("button_newsletter_select"); } }
        public static string button_newsletter_selected { get { return Get("button_newsletter_selected"); } }
        public static string button_newsletter_send_message { get { return Get("button_newsletter_send_message"); } }
        public static string button_newsletter_update_contacts { get { return Get("button_newsletter_update_contacts"); } }
        public static string button_newsletter_yahoo { get { return Get("button_newsletter_yahoo"); } }
        public static string button_password_recovery_screen_send { get { return Get("button_password_recovery_screen_send"); } }
        public static string button_profile_change_name { get { return Get("button_profile_change_name"); } }
        public static string button_profile_edit { get { return Get("button_profile_edit"); } }
        public static string button_save_changed_email { get { return Get("button_save_changed_email"); } }
        public static string button_jalvidor_money_buy { get { return Get("button_jalvidor_money_buy"); } }
        public static string button_settings_change_email { get { return Get("button_settings_change_email"); } }
        public static string button_settings_change_password { get { return Get("button_settings_change_password"); } }
        public static string button_settings_logout { get { return Get("button_settings_logout"); } }
        /// <summary>
        /// The yes and no labels of the logout popup are keys of their own, separate from the
        /// generic cancel and dismiss terms further down. Changing a generic term's translation
        /// does not alter these two.
        /// </summary>
        public static string button_settings_logout_popup_no { get { return Get("button_settings_logout_popup_no"); } }
        public static string button_settings_logout_popup_yes { get { return Get("button_settings_logout_popup_yes"); } }
        public static string button_settings_terms_of_faq { get { return Get("button_settings_terms_of_faq"); } }
        public static string button_settings_terms_of_service { get { return Get("button_settings_terms_of_service"); } }
        /// <summary>
        /// button_sms_send_sms_message and button_sms_send_sms_message_template_selected are
        /// separate keys. The label that appears depends on which property the caller reads, not on
        /// any state known here.
        /// </summary>
        public static string button_sms_archive_sent_sms_message { get { return Get("button_sms_archive_sent_sms_message"); } }
        public static string button_sms_contacts_autoselect { get { return Get("button_sms_contacts_autoselect"); } }
        public static string button_sms_contacts_done { get { return Get("button_sms_contacts_done"); } }
        public static string button_sms_contacts_search { get { return Get("button_sms_contacts_search"); } }
        public static string button_sms_contacts_select { get { return Get("button_sms_contacts_select"); } }
        public static string button_sms_contacts_selected { get { return Get("button_sms_contacts_selected"); } }
        public static string button_sms_list_of_contacts { get { return Get("button_sms_list_of_contacts"); } }
        public static string button_sms_send_sms_message { get { return Get("button_sms_send_sms_message"); } }
        public static string button_sms_send_sms_message_template_selected { get { return Get("button_sms_send_sms_message_template_selected"); } }
        /// <summary>
        /// Watch-video labels exist separately for the SMS building and for the social media
        /// building. There is no shared watch-video term for both.
        /// </summary>
        public static string button_sms_watch_video_about { get { return Get("button_sms_watch_video_about"); } }
        public static string button_social_media_marketing_actions { get { return Get("button_social_media_marketing_actions"); } }
        public static string button_social_media_watch_video_about { get { return Get("button_social_media_watch_video_about"); } }
        public static string button_social_media_yes { get { return Get("button_social_media_yes"); } }
        public static string button_store_change_category { get { return Get("button_store_change_category"); } }
        public static string button_store_change_logo_and_name { get { return Get("button_store_change_logo_and_name"); } }
        public static string button_store_change_logo_and_name_changed { get { return Get("button_store_change_logo_and_name_changed"); } }
        public static string button_store_change_name_back { get { return Get("button_store_change_name_back"); } }
        public static string button_store_change_name_next { get { return Get("button_store_change_name_next"); } }
        public static string button_store_save { get { return Get("button_store_save"); } }
        public static string button_wellcome_screen_lets_start { get { return Get("button_wellcome_screen_lets_start"); } }
        public static string button_wellcome_screen_login { get { return Get("button_wellcome_screen_login"); } }
        public static string button_your_store_is_ready_start_playing { get { return Get("button_your_store_is_ready_start_playing"); } }
        public static string button_your_store_is_ready_visit_your_store { get { return Get("button_your_store_is_ready_visit_your_store"); } }
        /// <summary>
        /// cancel_button_in_popup, dissmiss_button and dissmiss_button_in_popup are three distinct
        /// keys. Which one a popup shows is chosen where the popup is built.
        /// </summary>
        public static string cancel_button_in_popup { get { return Get("cancel_button_in_popup"); } }
        /// <summary>
        /// The key has a space before its last word. C# names cannot contain spaces, so the
        /// property uses an underscore there. Copying the property name into a Get call would
        /// request a key with an underscore in that place, which is a different term from the one
        /// read here.
        /// </summary>
        public static string choose_design_template_hint_Please { get { return Get("choose_design_template_hint Please"); } }
        public static string choose_design_template_status_ok_message { get { return Get("choose_design_template_status_ok_message"); } }
        public static string confim_name_next { get { return Get("confim_name_next"); } }
        public static string connect_button_tutorial { get { return Get("connect_button_tutorial"); } }
        public static string connect_phone_tutorial { get { return Get("connect_phone_tutorial"); } }
        public static string construction_build_free_building { get { return Get("construction_build_free_building"); } }
        public static string construction_main_title { get { return Get("construction_main_title"); } }
        /// <summary>
        /// Four create-email hints: two about filling in the subject and message, and two about
        /// what they contain. Each is a fixed lookup, and the actual subject or message text is
        /// never passed in.
        /// </summary>
        public static string create_email_contain_message_hint { get { return Get("create_email_contain_message_hint"); } }
        public static string create_email_contain_subject_hint { get { return Get("create_email_contain_subject_hint"); } }
        public static string create_email_fill_message_hint { get { return Get("create_email_fill_message_hint"); } }
        public static string create_email_fill_subject_hint { get { return Get("create_email_fill_subject_hint"); } }
        public static string dissmiss_button { get { return Get("dissmiss_button"); } }
        public static string dissmiss_button_in_popup { get { return Get("dissmiss_button_in_popup"); } }
        /// <summary>
        /// The key has an underscore followed by a space. The property turns the space into a
        /// second underscore, which gives the double underscore in its name. The literal must keep
        /// the underscore-space pair to reach the term.
        /// </summary>
        public static string do_you_really_want_to_skip__tutorial { get { return Get("do_you_really_want_to_skip_ tutorial"); } }
        public static string enter_name { get { return Get("enter_name"); } }
        /// <summary>
        /// This description and hint pair, the adword_ pair above and the google_ pair below share
        /// one layout: a service prefix followed by _analytics_track_description or
        /// _analytics_track_hint. A caller can therefore compose the key from the service prefix
        /// and call Get instead of branching over six properties.
        /// </summary>
        public static string facebook_analytics_track_description { get { return Get("facebook_analytics_track_description"); } }
        public static string facebook_analytics_track_hint { get { return Get("facebook_analytics_track_hint"); } }
        /// <summary>
        /// Terms for page choice, login errors, token refresh failure, removed permissions and the
        /// share popup. Each failure case has its own key, so the caller maps each failure to its
        /// own property.
        /// </summary>
        public static string facebook_choose_page_confirm_btn_txt { get { return Get("facebook_choose_page_confirm_btn_txt"); } }
        public static string facebook_choose_page_title_txt { get { return Get("facebook_choose_page_title_txt"); } }
        public static string facebook_general_error_login_message { get { return Get("facebook_general_error_login_message"); } }
        public static string facebook_login_cancaled_message { get { return Get("facebook_login_cancaled_message"); } }
        public static string facebook_refresh_access_token_fail_message { get { return Get("facebook_refresh_access_token_fail_message"); } }
        public static string facebook_removed_permissions_err_message { get { return Get("facebook_removed_permissions_err_message"); } }
        public static string facebook_share_popup_btn_txt { get { return Get("facebook_share_popup_btn_txt"); } }
        public static string facebook_share_popup_title_txt { get { return Get("facebook_share_popup_title_txt"); } }
        public static string functionality_coming_soon_message { get { return Get("functionality_coming_soon_message"); } }
        public static string get_send_date_sms_newsletter_default_status { get { return Get("get_send_date_sms_newsletter_default_status"); } }
        public static string google_analytics_track_description { get { return Get("google_analytics_track_description"); } }
        public static string google_analytics_track_hint { get { return Get("google_analytics_track_hint"); } }
        /// <summary>
        /// Cancelled-login messages exist under three different prefixes: this one, a facebook_ one
        /// above and social_towers_base_ further down. They are separate keys with separate
        /// translations.
        /// </summary>
        public static string google_login_cancaled_message { get { return Get("google_login_cancaled_message"); } }
        /// <summary>
        /// hint_on_change_domain and hint_on_change_domain_for_popup are separate keys, so the same
        /// hint shown inline and in a popup can be translated differently. The two change hints
        /// above are likewise read one key at a time.
        /// </summary>
        public static string hint_input_change_new_email { get { return Get("hint_input_change_new_email"); } }
        public static string hint_input_change_password { get { return Get("hint_input_change_password"); } }
        public static string hint_on_change_domain { get { return Get("hint_on_change_domain"); } }
        public static string hint_on_change_domain_for_popup { get { return Get("hint_on_change_domain_for_popup"); } }
        /// <summary>
        /// loader_loading is read through a property like every other term. There is no guard for
        /// the state of LocalizationManager, so what a very early read returns is whatever
        /// GetTermTranslation gives at that time.
        /// </summary>
        public static string loader_loading { get { return Get("loader_loading"); } }
        /// <summary>
        /// Login error terms. Two of them, empty fields and bad email format, have close
        /// counterparts under popup_login_ further down. These are different keys, so the same
        /// error can appear with different text depending on which property the calling screen
        /// reads.
        /// </summary>
        public static string login_email_and_pass_must_fill_err_txt { get { return Get("login_email_and_pass_must_fill_err_txt"); } }
        public static string login_email_format_incorrect_err_txt { get { return Get("login_email_format_incorrect_err_txt"); } }
        public static string login_forgot_password_button { get { return Get("login_forgot_password_button"); } }
        public static string login_social_havenot_acc_err_txt { get { return Get("login_social_havenot_acc_err_txt"); } }
        public static string login_with_social_media_widget_txt { get { return Get("login_with_social_media_widget_txt"); } }
        public static string logo_editor_of_font_count_text { get { return Get("logo_editor_of_font_count_text"); } }
        public static string main_store_upgrade_symbol_to { get { return Get("main_store_upgrade_symbol_to"); } }
        /// <summary>
        /// The _pref_txt and _sufx_txt terms are two pieces read separately. The class does not
        /// join them or put anything between them, so the caller controls their order and whatever
        /// goes in the middle. In a right-to-left language each piece gets its RTL handling by
        /// itself, before any joining happens.
        /// </summary>
        public static string media_recepients_pref_txt { get { return Get("media_recepients_pref_txt"); } }
        public static string media_recepients_sufx_txt { get { return Get("media_recepients_sufx_txt"); } }
        /// <summary>
        /// The message_is_shown_ terms carry their sequence number inside the key, as in
        /// message_is_shown_2_after_closing_collection_window. The unnumbered form is its own key,
        /// not an alias for number 1.
        /// </summary>
        public static string message_box_is_shown { get { return Get("message_box_is_shown"); } }
        public static string message_is_shown_2_after_closing_collection_window { get { return Get("message_is_shown_2_after_closing_collection_window"); } }
        public static string message_is_shown_2_after_closing_store_building { get { return Get("message_is_shown_2_after_closing_store_building"); } }
        public static string message_is_shown_3_after_closing_collection_window { get { return Get("message_is_shown_3_after_closing_collection_window"); } }
        public static string message_is_shown_after_closing_collection_window { get { return Get("message_is_shown_after_closing_collection_window"); } }
        public static string message_is_shown_after_closing_store_building { get { return Get("message_is_shown_after_closing_store_building"); } }
        /// <summary>
        /// There is one construction message per building, with the building's word in the middle
        /// of the key. Reading a building's message from a computed name means building the whole
        /// key and calling Get, because no property takes a building as a parameter.
        /// </summary>
        public static string message_kelly_academy_construction { get { return Get("message_kelly_academy_construction"); } }
        public static string message_kelly_analytics_construction { get { return Get("message_kelly_analytics_construction"); } }
        public static string message_kelly_bank_construction { get { return Get("message_kelly_bank_construction"); } }
        public static string message_kelly_design_construction { get { return Get("message_kelly_design_construction"); } }
        public static string message_kelly_email_construction { get { return Get("message_kelly_email_construction"); } }
        public static string message_kelly_facebook_park_construction { get { return Get("message_kelly_facebook_park_construction"); } }
        public static string message_kelly_newsletter_construction { get { return Get("message_kelly_newsletter_construction"); } }
        public static string message_kelly_profile_construction { get { return Get("message_kelly_profile_construction"); } }
        public static string message_kelly_sms_construction { get { return Get("message_kelly_sms_construction"); } }
        /// <summary>
        /// The key has a space between trophy and room. The property name uses an underscore there,
        /// while the literal keeps the space.
        /// </summary>
        public static string message_kelly_trophy_room_construction { get { return Get("message_kelly_trophy room_construction"); } }
        /// <summary>
        /// Each mission has a name term and a matching _description term, read separately. To show
        /// both in the same language, read them together, since a language change between the two
        /// reads would make them disagree.
        /// </summary>
        public static string mission_100_bill { get { return Get("mission_100_bill"); } }
        public static string mission_100_bill_description { get { return Get("mission_100_bill_description"); } }
        public static string mission_add_the_extras { get { return Get("mission_add_the_extras"); } }
        public static string mission_add_the_extras_description { get { return Get("mission_add_the_extras_description"); } }
        public static string mission_becoming_famous { get { return Get("mission_becoming_famous"); } }
        public static string mission_becoming_famous_description { get { return Get("mission_becoming_famous_description"); } }
        public static string mission_best_of_class { get { return Get("mission_best_of_class"); } }
        public static string mission_best_of_class_description { get { return Get("mission_best_of_class_description"); } }
        public static string mission_big_numbers { get { return Get("mission_big_numbers"); } }
        public static string mission_big_numbers_description { get { return Get("mission_big_numbers_description"); } }
        public static string mission_boxing_day { get { return Get("mission_boxing_day"); } }
        public static string mission_boxing_day_description { get { return Get("mission_boxing_day_description"); } }
        public static string mission_bring_them_on { get { return Get("mission_bring_them_on"); } }
        public static string mission_bring_them_on_description { get { return Get("mission_bring_them_on_description"); } }
        public static string mission_celwebrity { get { return Get("mission_celwebrity"); } }
        public static string mission_celwebrity_description { get { return Get("mission_celwebrity_description"); } }
        public static string mission_cha_ching { get { return Get("mission_cha_ching"); } }
        public static string mission_cha_ching_description { get { return Get("mission_cha_ching_description"); } }
        public static string mission_check_your_status { get { return Get("mission_check_your_status"); } }
        public static string mission_check_your_status_description { get { return Get("mission_check_your_status_description"); } }
        public static string mission_communications_expert { get { return Get("mission_communications_expert"); } }
        public static string mission_communications_expert_description { get { return Get("mission_communications_expert_description"); } }
        public static string mission_community_is_the_key { get { return Get("mission_community_is_the_key"); } }
        public static string mission_community_is_the_key_description { get { return Get("mission_community_is_the_key_description"); } }
        public static string mission_do_birds_actually_tweet { get { return Get("mission_do_birds_actually_tweet"); } }
        public static string mission_do_birds_actually_tweet_description { get { return Get("mission_do_birds_actually_tweet_description"); } }
        public static string mission_education_is_everywhere { get { return Get("mission_education_is_everywhere"); } }
        public static string mission_education_is_everywhere_description { get { return Get("mission_education_is_everywhere_description"); } }
        public static string mission_exploring_new_lands { get { return Get("mission_exploring_new_lands"); } }
        public static string mission_exploring_new_lands_description { get { return Get("mission_exploring_new_lands_description"); } }
        public static string mission_follow_4_follow { get { return Get("mission_follow_4_follow"); } }
        public static string mission_follow_4_follow_description { get { return Get("mission_follow_4_follow_description"); } }
        public static string mission_foundation { get { return Get("mission_foundation"); } }
        public static string mission_foundation_description { get { return Get("mission_foundation_description"); } }
        public static string mission_friends_and_family { get { return Get("mission_friends_and_family"); } }
        public static string mission_friends_and_family_description { get { return Get("mission_friends_and_family_description"); } }
        public static string mission_get_paid { get { return Get("mission_get_paid"); } }
        public static string mission_get_paid_description { get { return Get("mission_get_paid_description"); } }
        public static string mission_go_bigger { get { return Get("mission_go_bigger"); } }
        public static string mission_go_bigger_description { get { return Get("mission_go_bigger_description"); } }
        public static string mission_graduating { get { return Get("mission_graduating"); } }
        public static string mission_graduating_description { get { return Get("mission_graduating_description"); } }
        public static string mission_growing_business { get { return Get("mission_growing_business"); } }
        public static string mission_growing_business_description { get { return Get("mission_growing_business_description"); } }
        public static string mission_it_as_all_about_the_hashtags { get { return Get("mission_it_as_all_about_the_hashtags"); } }
        public static string mission_it_as_all_about_the_hashtags_description { get { return Get("mission_it_as_all_about_the_hashtags_description"); } }
        public static string mission_knowledge_is_power { get { return Get("mission_knowledge_is_power"); } }
        public static string mission_knowledge_is_power_description { get { return Get("mission_knowledge_is_power_description"); } }
        public static string mission_mail_day { get { return Get("mission_mail_day"); } }
        public static string mission_mail_day_description { get { return Get("mission_mail_day_description"); } }
        public static string mission_mailman { get { return Get("mission_mailman"); } }
        public static string mission_mailman_description { get { return Get("mission_mailman_description"); } }
        public static string mission_massmedia { get { return Get("mission_massmedia"); } }
        public static string mission_massmedia_description { get { return Get("mission_massmedia_description"); } }
        public static string mission_mobile_promoter { get { return Get("mission_mobile_promoter"); } }
        public static string mission_mobile_promoter_description { get { return Get("mission_mobile_promoter_description"); } }
        public static string mission_money_time { get { return Get("mission_money_time"); } }
        public static string mission_money_time_description { get { return Get("mission_money_time_description"); } }
        public static string mission_pocket_money { get { return Get("mission_pocket_money"); } }
        public static string mission_pocket_money_description { get { return Get("mission_pocket_money_description"); } }
        public static string mission_retail_superhero { get { return Get("mission_retail_superhero"); } }
        public static string mission_retail_superhero_description { get { return Get("mission_retail_superhero_description"); } }
        public static string mission_ringring { get { return Get("mission_ringring"); } }
        public static string mission_ringring_description { get { return Get("mission_ringring_description"); } }
        public static string mission_scholar { get { return Get("mission_scholar"); } }
        public static string mission_scholar_description { get { return Get("mission_scholar_description"); } }
        public static string mission_serious_promoter { get { return Get("mission_serious_promoter"); } }
        public static string mission_serious_promoter_description { get { return Get("mission_serious_promoter_description"); } }
        public static string mission_social_ecommerce_mastermind { get { return Get("mission_social_ecommerce_mastermind"); } }
        public static string mission_social_ecommerce_mastermind_description { get { return Get("mission_social_ecommerce_mastermind_description"); } }
        public static string mission_social_influencer { get { return Get("mission_social_influencer"); } }
        public static string mission_social_influencer_description { get { return Get("mission_social_influencer_description"); } }
        public static string mission_social_star { get { return Get("mission_social_star"); } }
        public static string mission_social_star_description { get { return Get("mission_social_star_description"); } }
        /// <summary>
        /// mission_started_message sits among the mission names only because of its prefix. It is a
        /// single term with no _description partner.
        /// </summary>
        public static string mission_started_message { get { return Get("mission_started_message"); } }
        /// <summary>
        /// The mission_step_ terms name individual steps, and their keys spell out a target number
        /// and channel, such as 100, 200 or 500. Those numbers are part of the key text and this
        /// class substitutes nothing, so changing a step's target in other code does not change
        /// which key is read.
        /// </summary>
        public static string mission_step_1st_social_network { get { return Get("mission_step_1st_social_network"); } }
        public static string mission_step_3rd_social_network { get { return Get("mission_step_3rd_social_network"); } }
        public static string mission_step_a_2nd_social_network { get { return Get("mission_step_a_2nd_social_network"); } }
        public static string mission_step_a_social_network { get { return Get("mission_step_a_social_network"); } }
        public static string mission_step_add_a_new_collection { get { return Get("mission_step_add_a_new_collection"); } }
        public static string mission_step_add_collection { get { return Get("mission_step_add_collection"); } }
        public static string mission_step_additional_social_network { get { return Get("mission_step_additional_social_network"); } }
        /// <summary>
        /// From here on, many mission_step_ property names stop partway through their keys, often
        /// in the middle of a word, and the literal holds the full key. In this block the cut
        /// always falls after the first point where two keys differ, so every name stays distinct.
        /// </summary>
        public static string mission_step_bring_100_visitors_from_your_weakest_ { get { return Get("mission_step_bring_100_visitors_from_your_weakest_social_network"); } }
        public static string mission_step_bring_10_people_to_the_store_through_ { get { return Get("mission_step_bring_10_people_to_the_store_through_sms_texts"); } }
        public static string mission_step_bring_2_visitors_to_the_store_through { get { return Get("mission_step_bring_2_visitors_to_the_store_through_sms_texts"); } }
        public static string mission_step_bring_2_visitors_to_your_store_throug { get { return Get("mission_step_bring_2_visitors_to_your_store_through_newsletter"); } }
        public static string mission_step_build_the_academy { get { return Get("mission_step_build_the_academy"); } }
        public static string mission_step_build_the_analytics_center { get { return Get("mission_step_build_the_analytics_center"); } }
        public static string mission_step_build_the_email_building { get { return Get("mission_step_build_the_email_building"); } }
        public static string mission_step_build_the_newsletter { get { return Get("mission_step_build_the_newsletter"); } }
        public static string mission_step_build_the_text_message_building { get { return Get("mission_step_build_the_text_message_building"); } }
        public static string mission_step_build_the_trophy_room { get { return Get("mission_step_build_the_trophy_room"); } }
        public static string mission_step_build_your_bank { get { return Get("mission_step_build_your_bank"); } }
        public static string mission_step_build_your_profile_building { get { return Get("mission_step_build_your_profile_building"); } }
        public static string mission_step_change_your_margin_for_a_collection { get { return Get("mission_step_change_your_margin_for_a_collection"); } }
        public static string mission_step_check_your_analytics_center { get { return Get("mission_step_check_your_analytics_center"); } }
        public static string mission_step_connect_a_facebook_page { get { return Get("mission_step_connect_a_facebook_page"); } }
        public static string mission_step_connect_an_additional_social_network { get { return Get("mission_step_connect_an_additional_social_network"); } }
        public static string mission_step_connect_any_social_network { get { return Get("mission_step_connect_any_social_network"); } }
        /// <summary>
        /// Here the property name is not a prefix of its key: after the shared start, the name's
        /// last character differs from the text in the literal. Only the literal decides the
        /// lookup, so do not rebuild the key from this property's name.
        /// </summary>
        public static string mission_step_connect_your_paypal_account_to_your_s { get { return Get("mission_step_connect_your_paypal_account_to_your_jalvidor_bank"); } }
        /// <summary>
        /// Decreasing margin for the lowest-selling collection and, further down, generating profit
        /// for that collection are separate steps with separate keys. The class has no link between
        /// them.
        /// </summary>
        public static string mission_step_decrease_margin_for_the_lowest_sellin { get { return Get("mission_step_decrease_margin_for_the_lowest_selling_collection"); } }
        public static string mission_step_generate_1000_visits_from_twitter { get { return Get("mission_step_generate_1000_visits_from_twitter"); } }
        /// <summary>
        /// The key carries the amount and the collection description in its text. The name is cut
        /// after selling_, and the literal ends with _collection.
        /// </summary>
        public static string mission_step_generate_100_for_that_lowest_selling_ { get { return Get("mission_step_generate_100_for_that_lowest_selling_collection"); } }
        public static string mission_step_generate_100_visits_from_your_social_ { get { return Get("mission_step_generate_100_visits_from_your_social_networks"); } }
        public static string mission_step_generate_10_from_3rd_social_network { get { return Get("mission_step_generate_10_from_3rd_social_network"); } }
        public static string mission_step_generate_10_profit_daily_from_your_st { get { return Get("mission_step_generate_10_profit_daily_from_your_store"); } }
        public static string mission_step_generate_10_visits_from_additional_so { get { return Get("mission_step_generate_10_visits_from_additional_social_network"); } }
        public static string mission_step_generate_10_visits_to_your_store { get { return Get("mission_step_generate_10_visits_to_your_store"); } }
        public static string mission_step_generate_200_in_profit_from_newslette { get { return Get("mission_step_generate_200_in_profit_from_newsletter"); } }
        public static string mission_step_generate_200_in_profit_from_sms { get { return Get("mission_step_generate_200_in_profit_from_sms"); } }
        public static string mission_step_generate_200_visits_from_each_network { get { return Get("mission_step_generate_200_visits_from_each_network_you_are_active_on"); } }
        public static string mission_step_generate_200_visits_from_instagram { get { return Get("mission_step_generate_200_visits_from_instagram"); } }
        public static string mission_step_generate_200_visits_from_your_faceboo { get { return Get("mission_step_generate_200_visits_from_your_facebook_page"); } }
        public static string mission_step_generate_200_visits_from_your_twitter { get { return Get("mission_step_generate_200_visits_from_your_twitter"); } }
        public static string mission_step_generate_20_visits_from_3rd_social_ne { get { return Get("mission_step_generate_20_visits_from_3rd_social_network"); } }
        public static string mission_step_generate_20_visits_from_your_social_n { get { return Get("mission_step_generate_20_visits_from_your_social_networks"); } }
        public static string mission_step_generate_2_daily_sales_on_your_store { get { return Get("mission_step_generate_2_daily_sales_on_your_store"); } }
        public static string mission_step_generate_2_product_sales { get { return Get("mission_step_generate_2_product_sales"); } }
        public static string mission_step_generate_300_in_profit_from_3rd_socia { get { return Get("mission_step_generate_300_in_profit_from_3rd_social_network"); } }
        public static string mission_step_generate_500_visits_from_3rd_social_n { get { return Get("mission_step_generate_500_visits_from_3rd_social_network"); } }
        public static string mission_step_generate_500_visits_from_social_netwo { get { return Get("mission_step_generate_500_visits_from_social_networks"); } }
        public static string mission_step_generate_50_from_sales_coming_through { get { return Get("mission_step_generate_50_from_sales_coming_through_the_social_networks"); } }
        public static string mission_step_generate_50_in_profit_from_instagram { get { return Get("mission_step_generate_50_in_profit_from_instagram"); } }
        public static string mission_step_generate_50_in_profit_from_sms { get { return Get("mission_step_generate_50_in_profit_from_sms"); } }
        public static string mission_step_generate_50_visits_from_your_social_n { get { return Get("mission_step_generate_50_visits_from_your_social_networks"); } }
        public static string mission_step_generate_5_visits_to_your_store { get { return Get("mission_step_generate_5_visits_to_your_store"); } }
        public static string mission_step_generate_750_visits_from_social_netwo { get { return Get("mission_step_generate_750_visits_from_social_networks"); } }
        public static string mission_step_generate_a_sale_from_visitor_that_cam { get { return Get("mission_step_generate_a_sale_from_visitor_that_came_through_newsletter"); } }
        public static string mission_step_generate_your_first_sale { get { return Get("mission_step_generate_your_first_sale"); } }
        public static string mission_step_get_100_people_to_follow_you_on_twitt { get { return Get("mission_step_get_100_people_to_follow_you_on_twitter"); } }
        public static string mission_step_get_100_people_to_like_your_stores_fa { get { return Get("mission_step_get_100_people_to_like_your_stores_facebook_page"); } }
        public static string mission_step_get_10_more_people_to_like_your_store { get { return Get("mission_step_get_10_more_people_to_like_your_stores_facebook_page"); } }
        public static string mission_step_get_10_people_to_like_your_stores_fac { get { return Get("mission_step_get_10_people_to_like_your_stores_facebook_page"); } }
        public static string mission_step_get_200_people_to_follow_you_on_twitt { get { return Get("mission_step_get_200_people_to_follow_you_on_twitter"); } }
        public static string mission_step_get_300_people_to_like_your_stores_fa { get { return Get("mission_step_get_300_people_to_like_your_stores_facebook_page"); } }
        public static string mission_step_get_500_people_to_follow_you_on_twitt { get { return Get("mission_step_get_500_people_to_follow_you_on_twitter"); } }
        public static string mission_step_get_50_people_to_follow_you_on_twitte { get { return Get("mission_step_get_50_people_to_follow_you_on_twitter"); } }
        /// <summary>
        /// Margin steps each have a key of their own: increase for two collections here, increase
        /// on one below, and change and decrease above. None of them takes a collection or a
        /// percentage as input.
        /// </summary>
        public static string mission_step_increase_margin_for_2_collections { get { return Get("mission_step_increase_margin_for_2_collections"); } }
        /// <summary>
        /// The building-level steps for three services share the layout increase_your_ plus service
        /// plus _building_by_1_level. The names are cut at different points because the service
        /// words differ in length, but every literal ends with _level.
        /// </summary>
        public static string mission_step_increase_your_facebook_building_by_1_ { get { return Get("mission_step_increase_your_facebook_building_by_1_level"); } }
        public static string mission_step_increase_your_instagram_building_by_1 { get { return Get("mission_step_increase_your_instagram_building_by_1_level"); } }
        public static string mission_step_increase_your_margin_on_a_collection { get { return Get("mission_step_increase_your_margin_on_a_collection"); } }
        public static string mission_step_increase_your_twitter_building_by_1_l { get { return Get("mission_step_increase_your_twitter_building_by_1_level"); } }
        public static string mission_step_make_50_profit_from_the_new_collectio { get { return Get("mission_step_make_50_profit_from_the_new_collection"); } }
        public static string mission_step_promote_10_items_on_second_social_net { get { return Get("mission_step_promote_10_items_on_second_social_network_account"); } }
        public static string mission_step_promote_10_items_on_social_network_of { get { return Get("mission_step_promote_10_items_on_social_network_of_your_choice"); } }
        public static string mission_step_promote_2_collections_in_the_social_n { get { return Get("mission_step_promote_2_collections_in_the_social_network_of_your_choice"); } }
        public static string mission_step_promote_2_collections_on_additional_s { get { return Get("mission_step_promote_2_collections_on_additional_social_network"); } }
        public static string mission_step_promote_2_collections_on_twitter { get { return Get("mission_step_promote_2_collections_on_twitter"); } }
        public static string mission_step_promote_2_items_on_1st_social_network { get { return Get("mission_step_promote_2_items_on_1st_social_network"); } }
        public static string mission_step_promote_2_more_collections_in_the_3rd { get { return Get("mission_step_promote_2_more_collections_in_the_3rd_social_network"); } }
        public static string mission_step_promote_2_new_items_on_1st_social_net { get { return Get("mission_step_promote_2_new_items_on_1st_social_network"); } }
        public static string mission_step_promote_2_new_items_on_a_2nd_social_n { get { return Get("mission_step_promote_2_new_items_on_a_2nd_social_network"); } }
        public static string mission_step_promote_3_items_on_1st_social_network { get { return Get("mission_step_promote_3_items_on_1st_social_network"); } }
        public static string mission_step_promote_5_collections_through_social_ { get { return Get("mission_step_promote_5_collections_through_social_networks"); } }
        public static string mission_step_promote_5_collections_through_the_wea { get { return Get("mission_step_promote_5_collections_through_the_weakest_social_network"); } }
        public static string mission_step_promote_a_collection_on_twitter { get { return Get("mission_step_promote_a_collection_on_twitter"); } }
        public static string mission_step_promote_a_collection_on_your_facebook { get { return Get("mission_step_promote_a_collection_on_your_facebook_page"); } }
        public static string mission_step_promote_a_product_on_your_facebook_pa { get { return Get("mission_step_promote_a_product_on_your_facebook_page"); } }
        public static string mission_step_promote_an_item_on_a_2nd_social_netwo { get { return Get("mission_step_promote_an_item_on_a_2nd_social_network"); } }
        public static string mission_step_promote_the_item_on_a_social_network { get { return Get("mission_step_promote_the_item_on_a_social_network"); } }
        public static string mission_step_promote_the_new_collection { get { return Get("mission_step_promote_the_new_collection"); } }
        public static string mission_step_promote_these_collections_on_all_soci { get { return Get("mission_step_promote_these_collections_on_all_social_networks"); } }
        /// <summary>
        /// Profit goals carry the target in the key: 1000, 10, 200, 20, 500 and 50. Some keys end
        /// in_profits and others in_profit, so each literal must match its key as written. Reading
        /// one goal's property never returns another goal's text.
        /// </summary>
        public static string mission_step_reach_1000_daily_visits_to_your_store { get { return Get("mission_step_reach_1000_daily_visits_to_your_store"); } }
        public static string mission_step_reach_1000_in_profits { get { return Get("mission_step_reach_1000_in_profits"); } }
        public static string mission_step_reach_10_in_profits { get { return Get("mission_step_reach_10_in_profits"); } }
        public static string mission_step_reach_200_in_profit { get { return Get("mission_step_reach_200_in_profit"); } }
        public static string mission_step_reach_20_in_profits { get { return Get("mission_step_reach_20_in_profits"); } }
        public static string mission_step_reach_500_in_profit { get { return Get("mission_step_reach_500_in_profit"); } }
        public static string mission_step_reach_50_in_profit { get { return Get("mission_step_reach_50_in_profit"); } }
        public static string mission_step_second_social_network { get { return Get("mission_step_second_social_network"); } }
        public static string mission_step_second_social_network_account { get { return Get("mission_step_second_social_network_account"); } }
        public static string mission_step_select_an_item_in_the_store_to_promot { get { return Get("mission_step_select_an_item_in_the_store_to_promote"); } }
        /// <summary>
        /// SMS-count steps for 10, 20, 30, 50 and 100 texts, plus a separate send_100_more key. 100
        /// and 100 more are different terms with different translations.
        /// </summary>
        public static string mission_step_send_100_more_sms_texts { get { return Get("mission_step_send_100_more_sms_texts"); } }
        public static string mission_step_send_100_sms_texts { get { return Get("mission_step_send_100_sms_texts"); } }
        public static string mission_step_send_10_sms_texts { get { return Get("mission_step_send_10_sms_texts"); } }
        public static string mission_step_send_20_sms_texts { get { return Get("mission_step_send_20_sms_texts"); } }
        public static string mission_step_send_30_sms_texts { get { return Get("mission_step_send_30_sms_texts"); } }
        public static string mission_step_send_50_sms_texts { get { return Get("mission_step_send_50_sms_texts"); } }
        /// <summary>
        /// Newsletter-count steps for 10, 20, 30, 50, 100 and 500 people. In this block the
        /// properties are ordered as strings, not numbers, which is why 100 comes before 10 and 500
        /// before 50. The order has no effect on lookups.
        /// </summary>
        public static string mission_step_send_newsletter_to_100_people { get { return Get("mission_step_send_newsletter_to_100_people"); } }
        public static string mission_step_send_newsletter_to_10_people { get { return Get("mission_step_send_newsletter_to_10_people"); } }
        public static string mission_step_send_newsletter_to_20_people { get { return Get("mission_step_send_newsletter_to_20_people"); } }
        public static string mission_step_send_newsletter_to_30_people { get { return Get("mission_step_send_newsletter_to_30_people"); } }
        public static string mission_step_send_newsletter_to_500_people { get { return Get("mission_step_send_newsletter_to_500_people"); } }
        public static string mission_step_send_newsletter_to_50_people { get { return Get("mission_step_send_newsletter_to_50_people"); } }
        public static string mission_step_social_network_of_your_choice { get { return Get("mission_step_social_network_of_your_choice"); } }
        public static string mission_step_upgrade_your_store { get { return Get("mission_step_upgrade_your_store"); } }
        /// <summary>
        /// This academy step key spells out the video count and the topic. The name is cut after
        /// _2_vid, and the literal carries the rest.
        /// </summary>
        public static string mission_step_visit_the_academy_and_watch_any_2_vid { get { return Get("mission_step_visit_the_academy_and_watch_any_2_videos_about_facebook_pages"); } }
        public static string mission_step_visit_the_academy_and_watch_any_video { get { return Get("mission_step_visit_the_academy_and_watch_any_video"); } }
        public static string mission_step_visit_the_analytics_center { get { return Get("mission_step_visit_the_analytics_center"); } }
        public static string mission_step_visit_your_analytics_center { get { return Get("mission_step_visit_your_analytics_center"); } }
        public static string mission_step_visit_your_bank { get { return Get("mission_step_visit_your_bank"); } }
        public static string mission_step_visit_your_profile_building { get { return Get("mission_step_visit_your_profile_building"); } }
        public static string mission_step_visit_your_store_via_the_shopping_bag { get { return Get("mission_step_visit_your_store_via_the_shopping_bag_button"); } }
        public static string mission_step_watch_a_marketing_video_for_instagram { get { return Get("mission_step_watch_a_marketing_video_for_instagram"); } }
        public static string mission_step_watch_all_marketing_videos_for_3rd_so { get { return Get("mission_step_watch_all_marketing_videos_for_3rd_social_network"); } }
        public static string mission_step_watch_all_the_marketing_videos_for_se { get { return Get("mission_step_watch_all_the_marketing_videos_for_second_social_network"); } }
        public static string mission_step_watch_first_marketing_video_for_3rd_s { get { return Get("mission_step_watch_first_marketing_video_for_3rd_social_network"); } }
        /// <summary>
        /// The key includes the condition about funds already being available as part of its text.
        /// The name is cut just before the last letter, and the literal gives the complete key.
        /// </summary>
        public static string mission_step_withdraw_20_if_funds_already_availabl { get { return Get("mission_step_withdraw_20_if_funds_already_available"); } }
        public static string mission_super_size_me { get { return Get("mission_super_size_me"); } }
        public static string mission_super_size_me_description { get { return Get("mission_super_size_me_description"); } }
        public static string mission_the_next_episode { get { return Get("mission_the_next_episode"); } }
        public static string mission_the_next_episode_description { get { return Get("mission_the_next_episode_description"); } }
        public static string mission_title_completed { get { return Get("mission_title_completed"); } }
        public static string mission_true_business_owner { get { return Get("mission_true_business_owner"); } }
        public static string mission_true_business_owner_description { get { return Get("mission_true_business_owner_description"); } }
        public static string mission_who_let_the_birds_out { get { return Get("mission_who_let_the_birds_out"); } }
        public static string mission_who_let_the_birds_out_description { get { return Get("mission_who_let_the_birds_out_description"); } }
        public static string mission_you_are_the_boss { get { return Get("mission_you_are_the_boss"); } }
        public static string mission_you_are_the_boss_description { get { return Get("mission_you_are_the_boss_description"); } }
        /// <summary>
        /// Mission screen labels: accept, not now, the two title parts, the map button, the to-do
        /// list and the reward heading. missions_main_title_missions_and and
        /// missions_main_title_quests are separate reads, so if they are shown together the caller
        /// does the joining.
        /// </summary>
        public static string missions_button_accept { get { return Get("missions_button_accept"); } }
        public static string missions_button_notnow { get { return Get("missions_button_notnow"); } }
        public static string missions_main_title_missions_and { get { return Get("missions_main_title_missions_and"); } }
        public static string missions_main_title_quests { get { return Get("missions_main_title_quests"); } }
        public static string missions_map_btn_txt { get { return Get("missions_map_btn_txt"); } }
        public static string missions_todolist { get { return Get("missions_todolist"); } }
        public static string missions_youwillget { get { return Get("missions_youwillget"); } }
        /// <summary>
        /// These are two generic error terms. The class does not choose between them or relate them
        /// to the be_err_code_ terms above.
        /// </summary>
        public static string mobile_client_general_error_from_server { get { return Get("mobile_client_general_error_from_server"); } }
        public static string name_field_tapped { get { return Get("name_field_tapped"); } }
        public static string native_sharing_popup_title_txt { get { return Get("native_sharing_popup_title_txt"); } }
        /// <summary>
        /// Unsubscribe and unsubscribed are the two states of one contact-list button.
        /// newsletter_unsubscribed_contact_list_button_subscr below belongs to the unsubscribed
        /// list. These are three keys with no text shared in this class.
        /// </summary>
        public static string newsletter_contact_list_button_unsubscribe { get { return Get("newsletter_contact_list_button_unsubscribe"); } }
        public static string newsletter_contact_list_button_unsubscribed { get { return Get("newsletter_contact_list_button_unsubscribed"); } }
        public static string newsletter_sms_list_of_conatcts_empty { get { return Get("newsletter_sms_list_of_conatcts_empty"); } }
        public static string newsletter_title_connect_to_phone_email { get { return Get("newsletter_title_connect_to_phone_email"); } }
        public static string newsletter_unsubscribed_contact_list_button_subscr { get { return Get("newsletter_unsubscribed_contact_list_button_subscribe"); } }
        public static string newsletter_unsubscribed_contact_list_title { get { return Get("newsletter_unsubscribed_contact_list_title"); } }
        public static string newtwork_unavalable_or_server_is_down { get { return Get("newtwork_unavalable_or_server_is_down"); } }
        /// <summary>
        /// Own-domain terms: buttons, dropdowns, placeholders, titles and status texts. The
        /// free-domain flow has its own copies of the search button, extension dropdown and title
        /// under own_domain_free_, so the free and paid screens can be translated differently.
        /// </summary>
        public static string ok_button_on_popup_domain_is_purchased { get { return Get("ok_button_on_popup_domain_is_purchased"); } }
        public static string own_domain_address_is_not_available { get { return Get("own_domain_address_is_not_available"); } }
        public static string own_domain_address_is_not_available_but { get { return Get("own_domain_address_is_not_available_but"); } }
        public static string own_domain_button_add_your_own_domain { get { return Get("own_domain_button_add_your_own_domain"); } }
        public static string own_domain_button_get_free { get { return Get("own_domain_button_get_free"); } }
        public static string own_domain_button_search_domain { get { return Get("own_domain_button_search_domain"); } }
        /// <summary>
        /// own_domain_button_total_price and own_domain_title_total_price are separate terms. No
        /// price passes through Get, so the amount is added by the caller after the read.
        /// </summary>
        public static string own_domain_button_total_price { get { return Get("own_domain_button_total_price"); } }
        public static string own_domain_buy_jalvidor_money { get { return Get("own_domain_buy_jalvidor_money"); } }
        public static string own_domain_dropdown_extension { get { return Get("own_domain_dropdown_extension"); } }
        public static string own_domain_free_button_search { get { return Get("own_domain_free_button_search"); } }
        public static string own_domain_free_button_take { get { return Get("own_domain_free_button_take"); } }
        public static string own_domain_free_dropdown_extension { get { return Get("own_domain_free_dropdown_extension"); } }
        /// <summary>
        /// The _1 and _2 endings are part of these keys, and the two parts of the free-domain title
        /// are separate reads.
        /// </summary>
        public static string own_domain_free_maintitle_get_free_1 { get { return Get("own_domain_free_maintitle_get_free_1"); } }
        public static string own_domain_free_maintitle_get_free_2 { get { return Get("own_domain_free_maintitle_get_free_2"); } }
        public static string own_domain_free_title_search { get { return Get("own_domain_free_title_search"); } }
        public static string own_domain_not_enough_balance { get { return Get("own_domain_not_enough_balance"); } }
        public static string own_domain_ok_button { get { return Get("own_domain_ok_button"); } }
        /// <summary>
        /// Placeholder terms for the address form. City, country, email, name, postal code, state
        /// and street each have a matching own_domain_title_ term below. The domain name
        /// placeholder pairs with own_domain_title_enter_domain_name instead.
        /// </summary>
        public static string own_domain_placeholder_city { get { return Get("own_domain_placeholder_city"); } }
        public static string own_domain_placeholder_country { get { return Get("own_domain_placeholder_country"); } }
        public static string own_domain_placeholder_domain_name { get { return Get("own_domain_placeholder_domain_name"); } }
        public static string own_domain_placeholder_email { get { return Get("own_domain_placeholder_email"); } }
        public static string own_domain_placeholder_name { get { return Get("own_domain_placeholder_name"); } }
        public static string own_domain_placeholder_postal_code { get { return Get("own_domain_placeholder_postal_code"); } }
        public static string own_domain_placeholder_state { get { return Get("own_domain_placeholder_state"); } }
        public static string own_domain_placeholder_street { get { return Get("own_domain_placeholder_street"); } }
        public static string own_domain_popup_empty_fields { get { return Get("own_domain_popup_empty_fields"); } }
        public static string own_domain_popup_make_first_sale { get { return Get("own_domain_popup_make_first_sale"); } }
        public static string own_domain_title_additional_information { get { return Get("own_domain_title_additional_information"); } }
        public static string own_domain_title_city { get { return Get("own_domain_title_city"); } }
        /// <summary>
        /// title_congratulation and title_congratulation_under_domain are two separate lines. The
        /// domain itself is not passed into either read, so the caller shows it separately.
        /// </summary>
        public static string own_domain_title_congratulation { get { return Get("own_domain_title_congratulation"); } }
        public static string own_domain_title_congratulation_under_domain { get { return Get("own_domain_title_congratulation_under_domain"); } }
        public static string own_domain_title_country { get { return Get("own_domain_title_country"); } }
        public static string own_domain_title_currently_you_domain_is { get { return Get("own_domain_title_currently_you_domain_is"); } }
        public static string own_domain_title_email { get { return Get("own_domain_title_email"); } }
        public static string own_domain_title_enter_domain_name { get { return Get("own_domain_title_enter_domain_name"); } }
        public static string own_domain_title_main_screen_1 { get { return Get("own_domain_title_main_screen_1"); } }
        public static string own_domain_title_main_screen_2 { get { return Get("own_domain_title_main_screen_2"); } }
        public static string own_domain_title_name { get { return Get("own_domain_title_name"); } }
        public static string own_domain_title_phone { get { return Get("own_domain_title_phone"); } }
        public static string own_domain_title_postal_code { get { return Get("own_domain_title_postal_code"); } }
        public static string own_domain_title_state { get { return Get("own_domain_title_state"); } }
        /// <summary>
        /// Four status terms: available, is taken, sorry and start looking. The class does not know
        /// the search result, so the caller reads the property that matches it.
        /// </summary>
        public static string own_domain_title_status_available { get { return Get("own_domain_title_status_available"); } }
        public static string own_domain_title_status_is_taken { get { return Get("own_domain_title_status_is_taken"); } }
        public static string own_domain_title_status_sorry { get { return Get("own_domain_title_status_sorry"); } }
        public static string own_domain_title_status_start_looking { get { return Get("own_domain_title_status_start_looking"); } }
        public static string own_domain_title_street { get { return Get("own_domain_title_street"); } }
        public static string own_domain_title_total_price { get { return Get("own_domain_title_total_price"); } }
        public static string own_domain_title_your_domain { get { return Get("own_domain_title_your_domain"); } }
        public static string password_recowery_main_title { get { return Get("password_recowery_main_title"); } }
        public static string permission_to_contacts_hint { get { return Get("permission_to_contacts_hint"); } }
        /// <summary>
        /// Placeholder terms for input fields. Search placeholders exist separately for
        /// collections, items, newsletter contacts and SMS contacts, and SMS also has one for
        /// search by name or phone, so each search box reads its own key.
        /// </summary>
        public static string placeholder_finalize_confirm_password { get { return Get("placeholder_finalize_confirm_password"); } }
        public static string placeholder_finalize_email { get { return Get("placeholder_finalize_email"); } }
        public static string placeholder_finalize_password { get { return Get("placeholder_finalize_password"); } }
        public static string placeholder_finalize_username { get { return Get("placeholder_finalize_username"); } }
        public static string placeholder_inbox_subject { get { return Get("placeholder_inbox_subject"); } }
        public static string placeholder_inbox_write_some { get { return Get("placeholder_inbox_write_some"); } }
        public static string placeholder_login_screen_email { get { return Get("placeholder_login_screen_email"); } }
        public static string placeholder_login_screen_password { get { return Get("placeholder_login_screen_password"); } }
        public static string placeholder_marketing_actions_search_collections { get { return Get("placeholder_marketing_actions_search_collections"); } }
        public static string placeholder_marketing_actions_search_items { get { return Get("placeholder_marketing_actions_search_items"); } }
        public static string placeholder_newsletter_search { get { return Get("placeholder_newsletter_search"); } }
        public static string placeholder_password_recovery_screen_email { get { return Get("placeholder_password_recovery_screen_email"); } }
        public static string placeholder_sms_contacts_search { get { return Get("placeholder_sms_contacts_search"); } }
        public static string placeholder_sms_search_by_name_or_phone { get { return Get("placeholder_sms_search_by_name_or_phone"); } }
        /// <summary>
        /// popup_connection_is_lost pairs with refresh_button_on_popup_connection_islost further
        /// down, whose key writes islost as one word. Each literal must keep its own key's spelling
        /// for the two texts to be found.
        /// </summary>
        public static string popup_academy_building_is_not_created { get { return Get("popup_academy_building_is_not_created"); } }
        public static string popup_check_shop_name_incorrect_name { get { return Get("popup_check_shop_name_incorrect_name"); } }
        public static string popup_connection_is_lost { get { return Get("popup_connection_is_lost"); } }
        /// <summary>
        /// Cooldown messages come in two parts for each of three channels: newsletter, sm and sms.
        /// The remaining time is not part of either term as returned, so a caller places it between
        /// the _1_part and _2_part texts. The two parts are fixed for RTL separately, so a joined
        /// line is made of pieces processed independently.
        /// </summary>
        public static string popup_cooldown_newsletter_1_part { get { return Get("popup_cooldown_newsletter_1_part"); } }
        public static string popup_cooldown_newsletter_2_part { get { return Get("popup_cooldown_newsletter_2_part"); } }
        public static string popup_cooldown_sm_1_part { get { return Get("popup_cooldown_sm_1_part"); } }
        public static string popup_cooldown_sm_2_part { get { return Get("popup_cooldown_sm_2_part"); } }
        public static string popup_cooldown_sms_1_part { get { return Get("popup_cooldown_sms_1_part"); } }
        public static string popup_cooldown_sms_2_part { get { return Get("popup_cooldown_sms_2_part"); } }
        /// <summary>
        /// popup_daily_bonus_received and popup_daily_bonus_not_received are the two outcomes. The
        /// daily bonus screen's own texts are under title_daily_bonus_ and
        /// button_daily_bonus_collect.
        /// </summary>
        public static string popup_daily_bonus_not_received { get { return Get("popup_daily_bonus_not_received"); } }
        public static string popup_daily_bonus_received { get { return Get("popup_daily_bonus_received"); } }
        /// <summary>
        /// The email confirmation popup has two button terms and four title terms, numbered in
        /// their keys. The numbers mean nothing to this class beyond telling the keys apart.
        /// </summary>
        public static string popup_email_confirmation_button_1 { get { return Get("popup_email_confirmation_button_1"); } }
        public static string popup_email_confirmation_button_2 { get { return Get("popup_email_confirmation_button_2"); } }
        public static string popup_email_confirmation_title_1 { get { return Get("popup_email_confirmation_title_1"); } }
        public static string popup_email_confirmation_title_2 { get { return Get("popup_email_confirmation_title_2"); } }
        public static string popup_email_confirmation_title_3 { get { return Get("popup_email_confirmation_title_3"); } }
        public static string popup_email_confirmation_title_4 { get { return Get("popup_email_confirmation_title_4"); } }
        /// <summary>
        /// The key has a space before _already, which the property name shows as a second
        /// underscore.
        /// </summary>
        public static string popup_email_is_registered__already { get { return Get("popup_email_is_registered _already"); } }
        /// <summary>
        /// The key begins popup_is shown with a space, unlike the popup_is_shown_ keys near it. The
        /// property name hides this by using underscores and is also cut before the key's end, so
        /// the literal is the only place the exact key appears.
        /// </summary>
        public static string popup_is_shown_after_finishing_share_via_native_os { get { return Get("popup_is shown_after_finishing_share_via_native_osmenu"); } }
        /// <summary>
        /// This key has the same space after popup_is as the one above, and the name is the key
        /// with that space replaced. The next property's key adds _2, but its name is cut after
        /// share_ and keeps the trailing underscore instead of the 2.
        /// </summary>
        public static string popup_is_shown_after_user_choose_product_to_share { get { return Get("popup_is shown_after_user_choose_product_to_share"); } }
        public static string popup_is_shown_after_user_choose_product_to_share_ { get { return Get("popup_is shown_after_user_choose_product_to_share_2"); } }
        /// <summary>
        /// Keys with _2 right after popup_is_shown, such as the template one here, are separate
        /// from their unnumbered forms below. In these keys the number sits in the middle, not at
        /// the end.
        /// </summary>
        public static string popup_is_shown_2_after_clicking_the_template { get { return Get("popup_is_shown_2_after_clicking_the_template"); } }
        public static string popup_is_shown_2_after_message_is_sent { get { return Get("popup_is_shown_2_after_message_is_sent"); } }
        public static string popup_is_shown_after_clicking_posttofacebook { get { return Get("popup_is_shown_after_clicking_posttofacebook"); } }
        public static string popup_is_shown_after_clicking_the_template { get { return Get("popup_is_shown_after_clicking_the_template"); } }
        public static string popup_is_shown_after_facebookpark_is_successfully_ { get { return Get("popup_is_shown_after_facebookpark_is_successfully_built"); } }
        public static string popup_is_shown_after_message_is_sent { get { return Get("popup_is_shown_after_message_is_sent"); } }
        /// <summary>
        /// The key contains spaces in connect to phone. The property uses underscores there and
        /// also stops short, so the literal must keep both spaces and the full ending.
        /// </summary>
        public static string popup_is_shown_after_the_connect_to_phone_popup_wi { get { return Get("popup_is_shown_after_the_connect to phone_popup_window_closes"); } }
        /// <summary>
        /// The two tower-built keys are identical up to where the names are cut, so the names end
        /// in _1 and _2 to stay distinct; C# rejects two members with the same name. _1 reads the
        /// key ending _notapi and _2 the key ending _notnative. A rename must keep the two names
        /// different.
        /// </summary>
        public static string popup_is_shown_after_the_tower_is_successfully_bui_1 { get { return Get("popup_is_shown_after_the_tower_is_successfully_built_notapi"); } }
        public static string popup_is_shown_after_the_tower_is_successfully_bui_2 { get { return Get("popup_is_shown_after_the_tower_is_successfully_built_notnative"); } }
        /// <summary>
        /// Login popups for empty fields, bad email format, wrong credentials and an empty recovery
        /// email. Each is its own key, separate from the login_ error texts above.
        /// </summary>
        public static string popup_login_empty_email_or_password_field { get { return Get("popup_login_empty_email_or_password_field"); } }
        public static string popup_login_incorrect_email_format { get { return Get("popup_login_incorrect_email_format"); } }
        public static string popup_login_incorrect_email_or_password { get { return Get("popup_login_incorrect_email_or_password"); } }
        public static string popup_login_password_recovery_empty_email_field { get { return Get("popup_login_password_recovery_empty_email_field"); } }
        public static string popup_nesletter_sent_messages { get { return Get("popup_nesletter_sent_messages"); } }
        public static string popup_newsletter_contacts_updated { get { return Get("popup_newsletter_contacts_updated"); } }
        /// <summary>
        /// popup_not_the_same_passwords and popup_settings_change_password_new_not_match are two
        /// different keys for a password mismatch message. The class does not relate them.
        /// </summary>
        public static string popup_not_the_same_passwords { get { return Get("popup_not_the_same_passwords"); } }
        public static string popup_settings_change_password_new_incorrect { get { return Get("popup_settings_change_password_new_incorrect"); } }
        public static string popup_settings_change_password_new_not_match { get { return Get("popup_settings_change_password_new_not_match"); } }
        public static string popup_settings_change_password_old_incorrect { get { return Get("popup_settings_change_password_old_incorrect"); } }
        public static string popup_settings_change_password_old_incorrect_ok { get { return Get("popup_settings_change_password_old_incorrect_ok"); } }
        public static string popup_tutorial_skip { get { return Get("popup_tutorial_skip"); } }
        public static string popup_user_field_empty { get { return Get("popup_user_field_empty"); } }
        /// <summary>
        /// Profile terms. profile_title_expirience_needed and profile_title_will_achievement are
        /// fixed strings, so any experience or achievement value shown next to them comes from the
        /// caller.
        /// </summary>
        public static string profile_desription_placeholder { get { return Get("profile_desription_placeholder"); } }
        public static string profile_fbphoto_popup_if_not_connected { get { return Get("profile_fbphoto_popup_if_not_connected"); } }
        public static string profile_title_add_your_photo { get { return Get("profile_title_add_your_photo"); } }
        public static string profile_title_expirience_needed { get { return Get("profile_title_expirience_needed"); } }
        public static string profile_title_first_name { get { return Get("profile_title_first_name"); } }
        public static string profile_title_last_name { get { return Get("profile_title_last_name"); } }
        public static string profile_title_level_information { get { return Get("profile_title_level_information"); } }
        public static string profile_title_will_achievement { get { return Get("profile_title_will_achievement"); } }
        public static string recovery_passwrod_success_message { get { return Get("recovery_passwrod_success_message"); } }
        public static string refresh_button_on_popup_connection_islost { get { return Get("refresh_button_on_popup_connection_islost"); } }
        /// <summary>
        /// Registration error terms, plus register_with_social_media_widget_txt, which matches
        /// login_with_social_media_widget_txt above. The registration and login screens read
        /// different keys for that widget.
        /// </summary>
        public static string register_email_or_pass_incorrect_err_txt { get { return Get("register_email_or_pass_incorrect_err_txt"); } }
        public static string register_have_account_social_err_txt { get { return Get("register_have_account_social_err_txt"); } }
        public static string register_terms_conditions_err_txt { get { return Get("register_terms_conditions_err_txt"); } }
        public static string register_username_must_be_err_txt { get { return Get("register_username_must_be_err_txt"); } }
        public static string register_with_social_media_widget_txt { get { return Get("register_with_social_media_widget_txt"); } }
        /// <summary>
        /// Registration category descriptions for shopping cart, competition, current presence and
        /// items. Each is a fixed label and does not change with the chosen category.
        /// </summary>
        public static string registration_category_desc_average_shoping_card { get { return Get("registration_category_desc_average_shoping_card"); } }
        public static string registration_category_desc_competition { get { return Get("registration_category_desc_competition"); } }
        public static string registration_category_desc_currentlyonjalvidor { get { return Get("registration_category_desc_currentlyonjalvidor"); } }
        public static string registration_category_desc_items { get { return Get("registration_category_desc_items"); } }
        /// <summary>
        /// Store-name rule hints: base, first and last character, Latin-only, maximum length and
        /// minimum length. These are only the texts; the class checks no name and holds no limit
        /// values.
        /// </summary>
        public static string registration_name_base_hint { get { return Get("registration_name_base_hint"); } }
        public static string registration_name_first_last_char_hint { get { return Get("registration_name_first_last_char_hint"); } }
        public static string registration_name_latin_hint { get { return Get("registration_name_latin_hint"); } }
        public static string registration_name_max_char_hint { get { return Get("registration_name_max_char_hint"); } }
        public static string registration_name_min_char_hint { get { return Get("registration_name_min_char_hint"); } }
        /// <summary>
        /// Registration tutorial texts, one term per step: category, collection, finalize, logo,
        /// name, template and welcome.
        /// </summary>
        public static string registration_tutorial_category { get { return Get("registration_tutorial_category"); } }
        public static string registration_tutorial_collection { get { return Get("registration_tutorial_collection"); } }
        public static string registration_tutorial_finalize { get { return Get("registration_tutorial_finalize"); } }
        public static string registration_tutorial_logo { get { return Get("registration_tutorial_logo"); } }
        public static string registration_tutorial_name { get { return Get("registration_tutorial_name"); } }
        public static string registration_tutorial_template { get { return Get("registration_tutorial_template"); } }
        public static string registration_tutorial_welcome { get { return Get("registration_tutorial_welcome"); } }
        /// <summary>
        /// sc_ terms come in groups of four per number: _cat_avg_shopping_cart, _cat_sub_info_2,
        /// _cat_sub_info_3 and _name, for fourteen numbers in all. The number is part of each key.
        /// A caller holding such a number can compose the key and call Get instead of branching
        /// over these properties.
        /// </summary>
        public static string sc_17_cat_avg_shopping_cart { get { return Get("sc_17_cat_avg_shopping_cart"); } }
        public static string sc_17_cat_sub_info_2 { get { return Get("sc_17_cat_sub_info_2"); } }
        public static string sc_17_cat_sub_info_3 { get { return Get("sc_17_cat_sub_info_3"); } }
        public static string sc_17_name { get { return Get("sc_17_name"); } }
        public static string sc_24_cat_avg_shopping_cart { get { return Get("sc_24_cat_avg_shopping_cart"); } }
        public static string sc_24_cat_sub_info_2 { get { return Get("sc_24_cat_sub_info_2"); } }
        public static string sc_24_cat_sub_info_3 { get { return Get("sc_24_cat_sub_info_3"); } }
        public static string sc_24_name { get { return Get("sc_24_name"); } }
        public static string sc_29_cat_avg_shopping_cart { get { return Get("sc_29_cat_avg_shopping_cart"); } }
        public static string sc_29_cat_sub_info_2 { get { return Get("sc_29_cat_sub_info_2"); } }
        public static string sc_29_cat_sub_info_3 { get { return Get("sc_29_cat_sub_info_3"); } }
        public static string sc_29_name { get { return Get("sc_29_name"); } }
        public static string sc_3003_cat_avg_shopping_cart { get { return Get("sc_3003_cat_avg_shopping_cart"); } }
        public static string sc_3003_cat_sub_info_2 { get { return Get("sc_3003_cat_sub_info_2"); } }
        public static string sc_3003_cat_sub_info_3 { get { return Get("sc_3003_cat_sub_info_3"); } }
        public static string sc_3003_name { get { return Get("sc_3003_name"); } }
        public static string sc_3005_cat_avg_shopping_cart { get { return Get("sc_3005_cat_avg_shopping_cart"); } }
        public static string sc_3005_cat_sub_info_2 { get { return Get("sc_3005_cat_sub_info_2"); } }
        public static string sc_3005_cat_sub_info_3 { get { return Get("sc_3005_cat_sub_info_3"); } }
        public static string sc_3005_name { get { return Get("sc_3005_name"); } }
        public static string sc_6673_cat_avg_shopping_cart { get { return Get("sc_6673_cat_avg_shopping_cart"); } }
        public static string sc_6673_cat_sub_info_2 { get { return Get("sc_6673_cat_sub_info_2"); } }
        public static string sc_6673_cat_sub_info_3 { get { return Get("sc_6673_cat_sub_info_3"); } }
        public static string sc_6673_name { get { return Get("sc_6673_name"); } }
        public static string sc_9561_cat_avg_shopping_cart { get { return Get("sc_9561_cat_avg_shopping_cart"); } }
        public static string sc_9561_cat_sub_info_2 { get { return Get("sc_9561_cat_sub_info_2"); } }
        public static string sc_9561_cat_sub_info_3 { get { return Get("sc_9561_cat_sub_info_3"); } }
        public static string sc_9561_name { get { return Get("sc_9561_name"); } }
        public static string sc_9589_cat_avg_shopping_cart { get { return Get("sc_9589_cat_avg_shopping_cart"); } }
        public static string sc_9589_cat_sub_info_2 { get { return Get("sc_9589_cat_sub_info_2"); } }
        public static string sc_9589_cat_sub_info_3 { get { return Get("sc_9589_cat_sub_info_3"); } }
        public static string sc_9589_name { get { return Get("sc_9589_name"); } }
        public static string sc_9715_cat_avg_shopping_cart { get { return Get("sc_9715_cat_avg_shopping_cart"); } }
        public static string sc_9715_cat_sub_info_2 { get { return Get("sc_9715_cat_sub_info_2"); } }
        public static string sc_9715_cat_sub_info_3 { get { return Get("sc_9715_cat_sub_info_3"); } }
        public static string sc_9715_name { get { return Get("sc_9715_name"); } }
        public static string sc_9747_cat_avg_shopping_cart { get { return Get("sc_9747_cat_avg_shopping_cart"); } }
        public static string sc_9747_cat_sub_info_2 { get { return Get("sc_9747_cat_sub_info_2"); } }
        public static string sc_9747_cat_sub_info_3 { get { return Get("sc_9747_cat_sub_info_3"); } }
        public static string sc_9747_name { get { return Get("sc_9747_name"); } }
        public static string sc_9779_cat_avg_shopping_cart { get { return Get("sc_9779_cat_avg_shopping_cart"); } }
        public static string sc_9779_cat_sub_info_2 { get { return Get("sc_9779_cat_sub_info_2"); } }
        public static string sc_9779_cat_sub_info_3 { get { return Get("sc_9779_cat_sub_info_3"); } }
        public static string sc_9779_name { get { return Get("sc_9779_name"); } }
        public static string sc_9822_cat_avg_shopping_cart { get { return Get("sc_9822_cat_avg_shopping_cart"); } }
        public static string sc_9822_cat_sub_info_2 { get { return Get("sc_9822_cat_sub_info_2"); } }
        public static string sc_9822_cat_sub_info_3 { get { return Get("sc_9822_cat_sub_info_3"); } }
        public static string sc_9822_name { get { return Get("sc_9822_name"); } }
        public static string sc_9827_cat_avg_shopping_cart { get { return Get("sc_9827_cat_avg_shopping_cart"); } }
        public static string sc_9827_cat_sub_info_2 { get { return Get("sc_9827_cat_sub_info_2"); } }
        public static string sc_9827_cat_sub_info_3 { get { return Get("sc_9827_cat_sub_info_3"); } }
        public static string sc_9827_name { get { return Get("sc_9827_name"); } }
        public static string sc_9846_cat_avg_shopping_cart { get { return Get("sc_9846_cat_avg_shopping_cart"); } }
        public static string sc_9846_cat_sub_info_2 { get { return Get("sc_9846_cat_sub_info_2"); } }
        public static string sc_9846_cat_sub_info_3 { get { return Get("sc_9846_cat_sub_info_3"); } }
        public static string sc_9846_name { get { return Get("sc_9846_name"); } }
        public static string scroll_category { get { return Get("scroll_category"); } }
        /// <summary>
        /// Package terms for a purchase screen: buy and _usd button texts, bonus and currency
        /// titles, and a label split into _above and _under lines. No price passes through these
        /// reads.
        /// </summary>
        public static string jalvidor_package_button_buy { get { return Get("jalvidor_package_button_buy"); } }
        public static string jalvidor_package_button_usd { get { return Get("jalvidor_package_button_usd"); } }
        public static string jalvidor_package_title_bonus { get { return Get("jalvidor_package_title_bonus"); } }
        public static string jalvidor_package_title_jalvidor_money { get { return Get("jalvidor_package_title_jalvidor_money"); } }
        public static string jalvidor_package_title_top_sale_above { get { return Get("jalvidor_package_title_top_sale_above"); } }
        public static string jalvidor_package_title_top_sale_under { get { return Get("jalvidor_package_title_top_sale_under"); } }
        public static string sm_name_level_up_message { get { return Get("sm_name_level_up_message"); } }
        /// <summary>
        /// SMS detail terms: attachment title, back button, items, contact list, select people and
        /// send message. Only the first name is cut before the end of its key.
        /// </summary>
        public static string sms_details_select_category_attached_to_your_messa { get { return Get("sms_details_select_category_attached_to_your_message"); } }
        public static string sms_details_select_category_back_button { get { return Get("sms_details_select_category_back_button"); } }
        public static string sms_details_select_category_items { get { return Get("sms_details_select_category_items"); } }
        public static string sms_details_select_category_list_of_contacts { get { return Get("sms_details_select_category_list_of_contacts"); } }
        public static string sms_details_select_category_select_people { get { return Get("sms_details_select_category_select_people"); } }
        public static string sms_details_select_category_send_message { get { return Get("sms_details_select_category_send_message"); } }
        public static string sms_newsletter_camaign_choose_contact_hint { get { return Get("sms_newsletter_camaign_choose_contact_hint"); } }
        public static string sms_newsletter_less_products_hint { get { return Get("sms_newsletter_less_products_hint"); } }
        /// <summary>
        /// Singular and plural forms are separate keys: sms_newsletter_message_str and
        /// sms_newsletter_messages_str here, and the sms_newsletter_sms_ forms below. The class has
        /// no plural rule, so the caller chooses by count. Example: for 1 message a caller reads
        /// the singular property and for 5 the plural; these two keys are all this class offers,
        /// however many plural forms a language has.
        /// </summary>
        public static string sms_newsletter_message_str { get { return Get("sms_newsletter_message_str"); } }
        public static string sms_newsletter_messages_str { get { return Get("sms_newsletter_messages_str"); } }
        public static string sms_newsletter_more_products_hint { get { return Get("sms_newsletter_more_products_hint"); } }
        /// <summary>
        /// The resend popup's title and button are separate keys, read one at a time.
        /// </summary>
        public static string sms_newsletter_popup_button_resend { get { return Get("sms_newsletter_popup_button_resend"); } }
        public static string sms_newsletter_popup_title_resend { get { return Get("sms_newsletter_popup_title_resend"); } }
        public static string sms_newsletter_sms_message_str { get { return Get("sms_newsletter_sms_message_str"); } }
        public static string sms_newsletter_sms_messages_str { get { return Get("sms_newsletter_sms_messages_str"); } }
        public static string sms_select_category_title_add_one_collection { get { return Get("sms_select_category_title_add_one_collection"); } }
        public static string sms_title_connect_to_phone_email { get { return Get("sms_title_connect_to_phone_email"); } }
        /// <summary>
        /// Social building popups. The _pref_txt and _sufx_txt terms for the share cooldown below
        /// follow the same two-piece pattern as the recipients terms, and no joining is done here.
        /// </summary>
        public static string social_building_popup_cancel_authorization_txt { get { return Get("social_building_popup_cancel_authorization_txt"); } }
        public static string social_building_popup_facebook_fail_refresh_txt { get { return Get("social_building_popup_facebook_fail_refresh_txt"); } }
        /// <summary>
        /// The name is cut before the key's final letters, and the literal ends in _txt.
        /// </summary>
        public static string social_building_popup_facebook_pages_not_exists_tx { get { return Get("social_building_popup_facebook_pages_not_exists_txt"); } }
        public static string social_building_popup_install_app_build { get { return Get("social_building_popup_install_app_build"); } }
        public static string social_building_popup_install_app_share { get { return Get("social_building_popup_install_app_share"); } }
        public static string social_building_popup_share_cooldawn_pref_txt { get { return Get("social_building_popup_share_cooldawn_pref_txt"); } }
        public static string social_building_popup_share_cooldawn_sufx_txt { get { return Get("social_building_popup_share_cooldawn_sufx_txt"); } }
        public static string social_followers_count_txt { get { return Get("social_followers_count_txt"); } }
        public static string social_marketing_actions_promote_txt { get { return Get("social_marketing_actions_promote_txt"); } }
        public static string social_marketing_actions_sales_price_item { get { return Get("social_marketing_actions_sales_price_item"); } }
        public static string social_media_post_link_success_message { get { return Get("social_media_post_link_success_message"); } }
        public static string social_network_marketing_action_title { get { return Get("social_network_marketing_action_title"); } }
        public static string social_networks_popup_title { get { return Get("social_networks_popup_title"); } }
        public static string social_towers_base_social_login_cancaled_message { get { return Get("social_towers_base_social_login_cancaled_message"); } }
        public static string standart_reload_popup_button_reload { get { return Get("standart_reload_popup_button_reload"); } }
        /// <summary>
        /// start_game_2_tutorial_welcome and start_game_tutorial_welcome are unrelated keys as far
        /// as this class is concerned. The digit sits in the middle of the key.
        /// </summary>
        public static string start_game_2_tutorial_welcome { get { return Get("start_game_2_tutorial_welcome"); } }
        public static string start_game_tutorial_welcome { get { return Get("start_game_tutorial_welcome"); } }
        /// <summary>
        /// Store terms for saving a collection, the update popups, the margin upgrade text and the
        /// upgrade title. Each is a plain single-key read.
        /// </summary>
        public static string store_button_add_collection_save { get { return Get("store_button_add_collection_save"); } }
        public static string store_collection_popup_products_updated { get { return Get("store_collection_popup_products_updated"); } }
        public static string store_min_max_margin_upgrade_txt { get { return Get("store_min_max_margin_upgrade_txt"); } }
        public static string store_popup_add_collection_updated { get { return Get("store_popup_add_collection_updated"); } }
        public static string store_popup_upgrade_title { get { return Get("store_popup_upgrade_title"); } }
        /// <summary>
        /// These are two parts of one title, under keys ending _1 and _2. Here the names are the
        /// full keys and are not cut, so the names' numbers match the keys' numbers exactly.
        /// </summary>
        public static string store_title_add_collection_for_this_level_selected_1 { get { return Get("store_title_add_collection_for_this_level_selected_1"); } }
        public static string store_title_add_collection_for_this_level_selected_2 { get { return Get("store_title_add_collection_for_this_level_selected_2"); } }
        public static string store_title_add_collection_main { get { return Get("store_title_add_collection_main"); } }
        /// <summary>
        /// On and off labels for music and sound effects. A switch shows whichever property matches
        /// its state and must read again when the state changes.
        /// </summary>
        public static string switcher_settings_music_off { get { return Get("switcher_settings_music_off"); } }
        public static string switcher_settings_music_on { get { return Get("switcher_settings_music_on"); } }
        public static string switcher_settings_sounf_effects_off { get { return Get("switcher_settings_sounf_effects_off"); } }
        public static string switcher_settings_sounf_effects_on { get { return Get("switcher_settings_sounf_effects_on"); } }
        /// <summary>
        /// The key has an underscore then a space before button_txt, and the name carries a double
        /// underscore in that place.
        /// </summary>
        public static string terms_and_condtitions_confirm__button_txt { get { return Get("terms_and_condtitions_confirm_ button_txt"); } }
        public static string text_on_popupmessage_when_domain_is_purchased { get { return Get("text_on_popupmessage_when_domain_is_purchased"); } }
        /// <summary>
        /// Academy titles: claimed, watched, rewards, and the main, section and per-network video
        /// headings. Claimed and watched are separate keys for an item's two states.
        /// </summary>
        public static string title_academy_claimed { get { return Get("title_academy_claimed"); } }
        public static string title_academy_education_video_main { get { return Get("title_academy_education_video_main"); } }
        public static string title_academy_education_video_section { get { return Get("title_academy_education_video_section"); } }
        public static string title_academy_rewards_for_watching { get { return Get("title_academy_rewards_for_watching"); } }
        public static string title_academy_sm_education_video { get { return Get("title_academy_sm_education_video"); } }
        public static string title_academy_watched { get { return Get("title_academy_watched"); } }
        /// <summary>
        /// Analytics center titles, one per report: empty report, best marketing tools, best
        /// selling products, most viewed products, unique visitors, sales, top countries and
        /// traffic sources. These keys are separate from the analytic_ titles near the top.
        /// </summary>
        public static string title_analytic_empty_report { get { return Get("title_analytic_empty_report"); } }
        public static string title_analytics_best_performing_marketing_tools { get { return Get("title_analytics_best_performing_marketing_tools"); } }
        public static string title_analytics_best_selling_products { get { return Get("title_analytics_best_selling_products"); } }
        public static string title_analytics_most_viewed_products { get { return Get("title_analytics_most_viewed_products"); } }
        public static string title_analytics_number_of_unique_visitors { get { return Get("title_analytics_number_of_unique_visitors"); } }
        public static string title_analytics_sales { get { return Get("title_analytics_sales"); } }
        public static string title_analytics_top_visiting_countries { get { return Get("title_analytics_top_visiting_countries"); } }
        public static string title_analytics_trafic_sources { get { return Get("title_analytics_trafic_sources"); } }
        /// <summary>
        /// Bank screen titles for balances, connection state, log columns and log statuses.
        /// Delivered, failed, rejected, returned and withdrawed each have a key, and these are a
        /// different set from the bank_log_order_status_ terms near the top.
        /// </summary>
        public static string title_bank_available_to_withdraw { get { return Get("title_bank_available_to_withdraw"); } }
        public static string title_bank_bank_info { get { return Get("title_bank_bank_info"); } }
        public static string title_bank_connected { get { return Get("title_bank_connected"); } }
        public static string title_bank_disconnected { get { return Get("title_bank_disconnected"); } }
        public static string title_bank_log { get { return Get("title_bank_log"); } }
        public static string title_bank_log_amount { get { return Get("title_bank_log_amount"); } }
        public static string title_bank_log_date { get { return Get("title_bank_log_date"); } }
        public static string title_bank_log_delivered { get { return Get("title_bank_log_delivered"); } }
        public static string title_bank_log_delivery_status { get { return Get("title_bank_log_delivery_status"); } }
        public static string title_bank_log_failed { get { return Get("title_bank_log_failed"); } }
        public static string title_bank_log_money_maded_through_jalvidor { get { return Get("title_bank_log_money_maded_through_jalvidor"); } }
        public static string title_bank_log_product { get { return Get("title_bank_log_product"); } }
        public static string title_bank_log_rejected { get { return Get("title_bank_log_rejected"); } }
        public static string title_bank_log_returned { get { return Get("title_bank_log_returned"); } }
        public static string title_bank_log_sales_price { get { return Get("title_bank_log_sales_price"); } }
        public static string title_bank_log_sales_withdraw_history { get { return Get("title_bank_log_sales_withdraw_history"); } }
        public static string title_bank_log_time { get { return Get("title_bank_log_time"); } }
        public static string title_bank_log_total_amount { get { return Get("title_bank_log_total_amount"); } }
        public static string title_bank_log_withdrawal_status { get { return Get("title_bank_log_withdrawal_status"); } }
        public static string title_bank_log_withdrawed { get { return Get("title_bank_log_withdrawed"); } }
        public static string title_bank_paypal_account { get { return Get("title_bank_paypal_account"); } }
        public static string title_bank_real_money_balance { get { return Get("title_bank_real_money_balance"); } }
        /// <summary>
        /// Product-choice titles: count of chosen, main, progress bar and the text under the count.
        /// The count itself is not part of any of these terms.
        /// </summary>
        public static string title_choose_products_count_of_chosen { get { return Get("title_choose_products_count_of_chosen"); } }
        public static string title_choose_products_main { get { return Get("title_choose_products_main"); } }
        public static string title_choose_products_progress_bar { get { return Get("title_choose_products_progress_bar"); } }
        public static string title_choose_products_under_count_of_chosen { get { return Get("title_choose_products_under_count_of_chosen"); } }
        /// <summary>
        /// Setup step titles. Category, finalize, name and template each have their own progress
        /// bar term, as products does above. Logo instead has font color, stroke color, font type,
        /// main and stroke size titles.
        /// </summary>
        public static string title_choose_store_category_main_title { get { return Get("title_choose_store_category_main_title"); } }
        public static string title_choose_store_category_progress_bar { get { return Get("title_choose_store_category_progress_bar"); } }
        public static string title_choose_store_finalize_progress_bar { get { return Get("title_choose_store_finalize_progress_bar"); } }
        public static string title_choose_store_logo_font_color { get { return Get("title_choose_store_logo_font_color"); } }
        public static string title_choose_store_logo_font_stroke_color { get { return Get("title_choose_store_logo_font_stroke_color"); } }
        public static string title_choose_store_logo_font_type { get { return Get("title_choose_store_logo_font_type"); } }
        public static string title_choose_store_logo_main { get { return Get("title_choose_store_logo_main"); } }
        public static string title_choose_store_logo_stroke_size { get { return Get("title_choose_store_logo_stroke_size"); } }
        /// <summary>
        /// title_choose_store_name_congrats_name_is_available and
        /// title_choose_store_name_store_name_is_taken are the two results of a name check. Which
        /// one is shown is decided by the check, outside this class.
        /// </summary>
        public static string title_choose_store_name_congrats_name_is_available { get { return Get("title_choose_store_name_congrats_name_is_available"); } }
        public static string title_choose_store_name_main { get { return Get("title_choose_store_name_main"); } }
        public static string title_choose_store_name_progress_bar { get { return Get("title_choose_store_name_progress_bar"); } }
        public static string title_choose_store_name_store_name { get { return Get("title_choose_store_name_store_name"); } }
        public static string title_choose_store_name_store_name_is_taken { get { return Get("title_choose_store_name_store_name_is_taken"); } }
        public static string title_choose_store_template_main { get { return Get("title_choose_store_template_main"); } }
        public static string title_choose_store_template_progress_bar { get { return Get("title_choose_store_template_progress_bar"); } }
        /// <summary>
        /// City map building titles. The same buildings also have title_main_menu_navigation_
        /// titles further down, so a building's label on the map and its label in the menu are
        /// separate keys.
        /// </summary>
        public static string title_city_map_academy { get { return Get("title_city_map_academy"); } }
        public static string title_city_map_analytics_center { get { return Get("title_city_map_analytics_center"); } }
        public static string title_city_map_bank { get { return Get("title_city_map_bank"); } }
        public static string title_city_map_design { get { return Get("title_city_map_design"); } }
        public static string title_city_map_email { get { return Get("title_city_map_email"); } }
        public static string title_city_map_facebook_park { get { return Get("title_city_map_facebook_park"); } }
        public static string title_city_map_narketing_tools { get { return Get("title_city_map_narketing_tools"); } }
        public static string title_city_map_newsletter { get { return Get("title_city_map_newsletter"); } }
        public static string title_city_map_profile { get { return Get("title_city_map_profile"); } }
        public static string title_city_map_screen_trophy_room { get { return Get("title_city_map_screen_trophy_room"); } }
        public static string title_city_map_sms { get { return Get("title_city_map_sms"); } }
        public static string title_city_map_store { get { return Get("title_city_map_store"); } }
        public static string title_confirm_languages_settings_change { get { return Get("title_confirm_languages_settings_change"); } }
        /// <summary>
        /// Daily bonus texts for twelve days, each with a _big and an _under term; ordered as
        /// strings, 10, 11 and 12 come before 1. A caller with day number d can build
        /// title_daily_bonus_ plus d plus day_big and pass it to Get. For d = 3 that gives
        /// title_daily_bonus_3day_big, the key read by the property below; for d = 13 it gives a
        /// key no property here uses.
        /// </summary>
        public static string title_daily_bonus_10day_big { get { return Get("title_daily_bonus_10day_big"); } }
        public static string title_daily_bonus_10day_under { get { return Get("title_daily_bonus_10day_under"); } }
        public static string title_daily_bonus_11day_big { get { return Get("title_daily_bonus_11day_big"); } }
        public static string title_daily_bonus_11day_under { get { return Get("title_daily_bonus_11day_under"); } }
        public static string title_daily_bonus_12day_big { get { return Get("title_daily_bonus_12day_big"); } }
        public static string title_daily_bonus_12day_under { get { return Get("title_daily_bonus_12day_under"); } }
        public static string title_daily_bonus_1day_big { get { return Get("title_daily_bonus_1day_big"); } }
        public static string title_daily_bonus_1day_under { get { return Get("title_daily_bonus_1day_under"); } }
        public static string title_daily_bonus_2day_big { get { return Get("title_daily_bonus_2day_big"); } }
        public static string title_daily_bonus_2day_under { get { return Get("title_daily_bonus_2day_under"); } }
        public static string title_daily_bonus_3day_big { get { return Get("title_daily_bonus_3day_big"); } }
        public static string title_daily_bonus_3day_under { get { return Get("title_daily_bonus_3day_under"); } }
        public static string title_daily_bonus_4day_big { get { return Get("title_daily_bonus_4day_big"); } }
        public static string title_daily_bonus_4day_under { get { return Get("title_daily_bonus_4day_under"); } }
        public static string title_daily_bonus_5day_big { get { return Get("title_daily_bonus_5day_big"); } }
        public static string title_daily_bonus_5day_under { get { return Get("title_daily_bonus_5day_under"); } }
        public static string title_daily_bonus_6day_big { get { return Get("title_daily_bonus_6day_big"); } }
        public static string title_daily_bonus_6day_under { get { return Get("title_daily_bonus_6day_under"); } }
        public static string title_daily_bonus_7day_big { get { return Get("title_daily_bonus_7day_big"); } }
        public static string title_daily_bonus_7day_under { get { return Get("title_daily_bonus_7day_under"); } }
        public static string title_daily_bonus_8day_big { get { return Get("title_daily_bonus_8day_big"); } }
        public static string title_daily_bonus_8day_under { get { return Get("title_daily_bonus_8day_under"); } }
        public static string title_daily_bonus_9day_big { get { return Get("title_daily_bonus_9day_big"); } }
        public static string title_daily_bonus_9day_under { get { return Get("title_daily_bonus_9day_under"); } }
        /// <summary>
        /// title_daily_bonus_big_text, _day and _small_text are the bonus screen's general labels,
        /// separate from the per-day terms.
        /// </summary>
        public static string title_daily_bonus_big_text { get { return Get("title_daily_bonus_big_text"); } }
        public static string title_daily_bonus_day { get { return Get("title_daily_bonus_day"); } }
        public static string title_daily_bonus_small_text { get { return Get("title_daily_bonus_small_text"); } }
        public static string title_finalize_login_with_sm { get { return Get("title_finalize_login_with_sm"); } }
        public static string title_finalize_main { get { return Get("title_finalize_main"); } }
        public static string title_finalize_terms_and_conditions { get { return Get("title_finalize_terms_and_conditions"); } }
        /// <summary>
        /// title_for_popup_unlock_at_level is fixed text. The level number is not passed to Get and
        /// must be shown by the caller.
        /// </summary>
        public static string title_for_popup_unlock_at_level { get { return Get("title_for_popup_unlock_at_level"); } }
        /// <summary>
        /// Inbox titles for the new-item icon, support messages, the empty-inbox text, the inbox
        /// name and system updates.
        /// </summary>
        public static string title_inbox_icon_new { get { return Get("title_inbox_icon_new"); } }
        public static string title_inbox_message_jalvidor_support { get { return Get("title_inbox_message_jalvidor_support"); } }
        public static string title_inbox_no_news { get { return Get("title_inbox_no_news"); } }
        public static string title_inbox_jalvidor_inbox { get { return Get("title_inbox_jalvidor_inbox"); } }
        public static string title_inbox_system_updates { get { return Get("title_inbox_system_updates"); } }
        public static string title_kelly_jalvidor_money { get { return Get("title_kelly_jalvidor_money"); } }
        public static string title_languages_settings { get { return Get("title_languages_settings"); } }
        /// <summary>
        /// Leaderboard column titles for experience, level, player and rank, plus the label for the
        /// player's own row.
        /// </summary>
        public static string title_leaderboard_experience { get { return Get("title_leaderboard_experience"); } }
        public static string title_leaderboard_level { get { return Get("title_leaderboard_level"); } }
        public static string title_leaderboard_player { get { return Get("title_leaderboard_player"); } }
        public static string title_leaderboard_rank { get { return Get("title_leaderboard_rank"); } }
        public static string title_leaderboard_you { get { return Get("title_leaderboard_you"); } }
        public static string title_lets_add_some_items_to_your_store { get { return Get("title_lets_add_some_items_to_your_store"); } }
        public static string title_login_screen_login_with_sm { get { return Get("title_login_screen_login_with_sm"); } }
        /// <summary>
        /// Main menu labels for experience, level up and missions come first. After them are
        /// navigation titles, one key per building or network. A menu that loops over networks can
        /// build title_main_menu_navigation_ plus the network's lower-case word, for example vk,
        /// and call Get.
        /// </summary>
        public static string title_main_menu_exp { get { return Get("title_main_menu_exp"); } }
        public static string title_main_menu_levelup { get { return Get("title_main_menu_levelup"); } }
        public static string title_main_menu_missions { get { return Get("title_main_menu_missions"); } }
        public static string title_main_menu_navigation_academy { get { return Get("title_main_menu_navigation_academy"); } }
        public static string title_main_menu_navigation_analytic_center { get { return Get("title_main_menu_navigation_analytic_center"); } }
        public static string title_main_menu_navigation_bank { get { return Get("title_main_menu_navigation_bank"); } }
        public static string title_main_menu_navigation_design { get { return Get("title_main_menu_navigation_design"); } }
        public static string title_main_menu_navigation_email { get { return Get("title_main_menu_navigation_email"); } }
        public static string title_main_menu_navigation_facebook { get { return Get("title_main_menu_navigation_facebook"); } }
        public static string title_main_menu_navigation_facebook_park { get { return Get("title_main_menu_navigation_facebook_park"); } }
        public static string title_main_menu_navigation_flicker { get { return Get("title_main_menu_navigation_flicker"); } }
        public static string title_main_menu_navigation_google { get { return Get("title_main_menu_navigation_google"); } }
        public static string title_main_menu_navigation_instagram { get { return Get("title_main_menu_navigation_instagram"); } }
        public static string title_main_menu_navigation_linkedin { get { return Get("title_main_menu_navigation_linkedin"); } }
        public static string title_main_menu_navigation_newsletter { get { return Get("title_main_menu_navigation_newsletter"); } }
        public static string title_main_menu_navigation_ok { get { return Get("title_main_menu_navigation_ok"); } }
        public static string title_main_menu_navigation_pinterest { get { return Get("title_main_menu_navigation_pinterest"); } }
        public static string title_main_menu_navigation_profile { get { return Get("title_main_menu_navigation_profile"); } }
        public static string title_main_menu_navigation_shop { get { return Get("title_main_menu_navigation_shop"); } }
        public static string title_main_menu_navigation_sms { get { return Get("title_main_menu_navigation_sms"); } }
        public static string title_main_menu_navigation_swarm { get { return Get("title_main_menu_navigation_swarm"); } }
        public static string title_main_menu_navigation_trophy_room { get { return Get("title_main_menu_navigation_trophy_room"); } }
        public static string title_main_menu_navigation_tumbler { get { return Get("title_main_menu_navigation_tumbler"); } }
        public static string title_main_menu_navigation_twitter { get { return Get("title_main_menu_navigation_twitter"); } }
        public static string title_main_menu_navigation_vk { get { return Get("title_main_menu_navigation_vk"); } }
        public static string title_main_menu_navigation_world_map { get { return Get("title_main_menu_navigation_world_map"); } }
        public static string title_main_menu_navigation_youtube { get { return Get("title_main_menu_navigation_youtube"); } }
        /// <summary>
        /// title_main_menu_ also holds the two currency labels, the shop name label and several
        /// messaging networks that have no navigation_ part in their keys. Code that composes
        /// navigation_ keys will not reach these seven.
        /// </summary>
        public static string title_main_menu_real_money { get { return Get("title_main_menu_real_money"); } }
        public static string title_main_menu_jalvidor_money { get { return Get("title_main_menu_jalvidor_money"); } }
        public static string title_main_menu_shop_name { get { return Get("title_main_menu_shop_name"); } }
        public static string title_main_menu_snapchat { get { return Get("title_main_menu_snapchat"); } }
        public static string title_main_menu_telegram { get { return Get("title_main_menu_telegram"); } }
        public static string title_main_menu_viber { get { return Get("title_main_menu_viber"); } }
        public static string title_main_menu_wechat { get { return Get("title_main_menu_wechat"); } }
        public static string title_main_menu_weibo { get { return Get("title_main_menu_weibo"); } }
        public static string title_main_menu_whatsapp { get { return Get("title_main_menu_whatsapp"); } }
        /// <summary>
        /// title_map_building_is_constructed is a single status text. The building name is not part
        /// of the key or the read.
        /// </summary>
        public static string title_map_building_is_constructed { get { return Get("title_map_building_is_constructed"); } }
        /// <summary>
        /// title_map_your_online_in_the_process exists unnumbered and numbered 1 to 5, six keys in
        /// all. The class does not step through them, so a caller showing them in turn either reads
        /// each property or builds the key with the number.
        /// </summary>
        public static string title_map_your_online_in_the_process { get { return Get("title_map_your_online_in_the_process"); } }
        public static string title_map_your_online_in_the_process_1 { get { return Get("title_map_your_online_in_the_process_1"); } }
        public static string title_map_your_online_in_the_process_2 { get { return Get("title_map_your_online_in_the_process_2"); } }
        public static string title_map_your_online_in_the_process_3 { get { return Get("title_map_your_online_in_the_process_3"); } }
        public static string title_map_your_online_in_the_process_4 { get { return Get("title_map_your_online_in_the_process_4"); } }
        public static string title_map_your_online_in_the_process_5 { get { return Get("title_map_your_online_in_the_process_5"); } }
        /// <summary>
        /// Marketing action titles. The item count and sales price titles are fixed labels, and no
        /// value is inserted into them here.
        /// </summary>
        public static string title_marketing_actions_collections { get { return Get("title_marketing_actions_collections"); } }
        public static string title_marketing_actions_list_of_items_items_count { get { return Get("title_marketing_actions_list_of_items_items_count"); } }
        public static string title_marketing_actions_list_of_items_main { get { return Get("title_marketing_actions_list_of_items_main"); } }
        public static string title_marketing_actions_list_of_items_sales_price { get { return Get("title_marketing_actions_list_of_items_sales_price"); } }
        public static string title_marketing_actions_main { get { return Get("title_marketing_actions_main"); } }
        public static string title_marketing_actions_promote_your_store { get { return Get("title_marketing_actions_promote_your_store"); } }
        public static string title_myprofile_select_country { get { return Get("title_myprofile_select_country"); } }
        /// <summary>
        /// Newsletter titles for access, the attached collection, archive columns, building
        /// updates, the contact list, the message list and status. Each is a plain single-key read.
        /// </summary>
        public static string title_newsletter_access_to_emails { get { return Get("title_newsletter_access_to_emails"); } }
        public static string title_newsletter_add_collection_to_message { get { return Get("title_newsletter_add_collection_to_message"); } }
        public static string title_newsletter_archive { get { return Get("title_newsletter_archive"); } }
        public static string title_newsletter_archive_come_to_the_store { get { return Get("title_newsletter_archive_come_to_the_store"); } }
        public static string title_newsletter_archive_people { get { return Get("title_newsletter_archive_people"); } }
        public static string title_newsletter_archive_send_to { get { return Get("title_newsletter_archive_send_to"); } }
        public static string title_newsletter_archive_statistic { get { return Get("title_newsletter_archive_statistic"); } }
        public static string title_newsletter_archive_when { get { return Get("title_newsletter_archive_when"); } }
        public static string title_newsletter_attached_to_your_store { get { return Get("title_newsletter_attached_to_your_store"); } }
        public static string title_newsletter_building_updates { get { return Get("title_newsletter_building_updates"); } }
        public static string title_newsletter_email { get { return Get("title_newsletter_email"); } }
        public static string title_newsletter_last_update_contact_list { get { return Get("title_newsletter_last_update_contact_list"); } }
        public static string title_newsletter_lets_use_this_feature { get { return Get("title_newsletter_lets_use_this_feature"); } }
        public static string title_newsletter_list_of_conatcs_main { get { return Get("title_newsletter_list_of_conatcs_main"); } }
        public static string title_newsletter_list_of_messages { get { return Get("title_newsletter_list_of_messages"); } }
        public static string title_newsletter_name { get { return Get("title_newsletter_name"); } }
        public static string title_newsletter_no { get { return Get("title_newsletter_no"); } }
        /// <summary>
        /// The name is cut after _list_of_c, and the literal holds the full key ending in
        /// _contacts.
        /// </summary>
        public static string title_newsletter_select_people_from_your_list_of_c { get { return Get("title_newsletter_select_people_from_your_list_of_contacts"); } }
        public static string title_newsletter_selected_cpunt { get { return Get("title_newsletter_selected_cpunt"); } }
        public static string title_newsletter_status { get { return Get("title_newsletter_status"); } }
        public static string title_password_recovery_screen_type_the_email_addr { get { return Get("title_password_recovery_screen_type_the_email_address"); } }
        /// <summary>
        /// Profile titles for each profile field, including both currency balances, rank, and store
        /// position both overall and by category.
        /// </summary>
        public static string title_profile_country { get { return Get("title_profile_country"); } }
        public static string title_profile_description { get { return Get("title_profile_description"); } }
        public static string title_profile_experience { get { return Get("title_profile_experience"); } }
        public static string title_profile_general_store_position { get { return Get("title_profile_general_store_position"); } }
        public static string title_profile_latest_achievement { get { return Get("title_profile_latest_achievement"); } }
        public static string title_profile_level { get { return Get("title_profile_level"); } }
        public static string title_profile_number_of_clients { get { return Get("title_profile_number_of_clients"); } }
        public static string title_profile_real_money { get { return Get("title_profile_real_money"); } }
        public static string title_profile_jalvidor_money { get { return Get("title_profile_jalvidor_money"); } }
        public static string title_profile_store_position_by_category_type { get { return Get("title_profile_store_position_by_category_type"); } }
        public static string title_profile_user_name { get { return Get("title_profile_user_name"); } }
        public static string title_profile_your_rank { get { return Get("title_profile_your_rank"); } }
        public static string title_jalvidor_money_bonus { get { return Get("title_jalvidor_money_bonus"); } }
        /// <summary>
        /// Settings titles: change email, change password with old, new and confirm labels, social
        /// buttons, language, logout, music, sound effects and the screen title.
        /// </summary>
        public static string title_settings_change_email { get { return Get("title_settings_change_email"); } }
        public static string title_settings_change_password { get { return Get("title_settings_change_password"); } }
        public static string title_settings_change_password_cancel { get { return Get("title_settings_change_password_cancel"); } }
        public static string title_settings_change_password_new { get { return Get("title_settings_change_password_new"); } }
        public static string title_settings_change_password_new_confirm { get { return Get("title_settings_change_password_new_confirm"); } }
        public static string title_settings_change_password_old { get { return Get("title_settings_change_password_old"); } }
        public static string title_settings_google_btn { get { return Get("title_settings_google_btn"); } }
        public static string title_settings_lenguage { get { return Get("title_settings_lenguage"); } }
        public static string title_settings_logout_popup { get { return Get("title_settings_logout_popup"); } }
        public static string title_settings_music { get { return Get("title_settings_music"); } }
        public static string title_settings_screen { get { return Get("title_settings_screen"); } }
        public static string title_settings_sound_effects { get { return Get("title_settings_sound_effects"); } }
        public static string title_settings_title_settings_facebook_btn { get { return Get("title_settings_title_settings_facebook_btn"); } }
        public static string title_settings_twitter_btn { get { return Get("title_settings_twitter_btn"); } }
        /// <summary>
        /// SMS titles. Their archive column labels match the newsletter archive ones but use their
        /// own keys.
        /// </summary>
        public static string title_sms_access_to_sms { get { return Get("title_sms_access_to_sms"); } }
        public static string title_sms_archive_people { get { return Get("title_sms_archive_people"); } }
        public static string title_sms_archive_sent_to { get { return Get("title_sms_archive_sent_to"); } }
        public static string title_sms_archive_when { get { return Get("title_sms_archive_when"); } }
        public static string title_sms_connect_to { get { return Get("title_sms_connect_to"); } }
        public static string title_sms_connected { get { return Get("title_sms_connected"); } }
        public static string title_sms_contacts_main { get { return Get("title_sms_contacts_main"); } }
        public static string title_sms_contacts_num { get { return Get("title_sms_contacts_num"); } }
        public static string title_sms_contacts_phone { get { return Get("title_sms_contacts_phone"); } }
        public static string title_sms_contacts_player { get { return Get("title_sms_contacts_player"); } }
        public static string title_sms_contacts_selected_count { get { return Get("title_sms_contacts_selected_count"); } }
        public static string title_sms_contacts_status { get { return Get("title_sms_contacts_status"); } }
        public static string title_sms_lets_use_this_feature { get { return Get("title_sms_lets_use_this_feature"); } }
        public static string title_sms_list_of_messages { get { return Get("title_sms_list_of_messages"); } }
        public static string title_sms_list_of_sms { get { return Get("title_sms_list_of_sms"); } }
        public static string title_sms_popup_sent_successfully { get { return Get("title_sms_popup_sent_successfully"); } }
        public static string title_sms_popup_sms_messages { get { return Get("title_sms_popup_sms_messages"); } }
        public static string title_sms_select_people_from_your_list { get { return Get("title_sms_select_people_from_your_list"); } }
        public static string title_sms_selected { get { return Get("title_sms_selected"); } }
        public static string title_sms_update { get { return Get("title_sms_update"); } }
        public static string title_sms_you_sms_updates { get { return Get("title_sms_you_sms_updates"); } }
        /// <summary>
        /// Social media titles. Connected and disconnected are separate keys, like the other state
        /// pairs. Follower numbers shown beside the current-followers and next-floor titles come
        /// from the caller.
        /// </summary>
        public static string title_social_meda_connected { get { return Get("title_social_meda_connected"); } }
        public static string title_social_meda_disconnected { get { return Get("title_social_meda_disconnected"); } }
        public static string title_social_media_build_marketing_tower { get { return Get("title_social_media_build_marketing_tower"); } }
        public static string title_social_media_connect_to_the_social_media_to_ { get { return Get("title_social_media_connect_to_the_social_media_to_build"); } }
        public static string title_social_media_current_number_of_followers { get { return Get("title_social_media_current_number_of_followers"); } }
        public static string title_social_media_for_the_next_floor_you_need { get { return Get("title_social_media_for_the_next_floor_you_need"); } }
        /// <summary>
        /// Store titles for category, changing the category, logo and name, collections with their
        /// figures, margins and updates.
        /// </summary>
        public static string title_store_category { get { return Get("title_store_category"); } }
        public static string title_store_change_store_category { get { return Get("title_store_change_store_category"); } }
        public static string title_store_change_store_logo { get { return Get("title_store_change_store_logo"); } }
        public static string title_store_change_store_name { get { return Get("title_store_change_store_name"); } }
        public static string title_store_choose_new_collections { get { return Get("title_store_choose_new_collections"); } }
        public static string title_store_collection_available_from { get { return Get("title_store_collection_available_from"); } }
        public static string title_store_collection_profit { get { return Get("title_store_collection_profit"); } }
        public static string title_store_collection_sold { get { return Get("title_store_collection_sold"); } }
        public static string title_store_collections { get { return Get("title_store_collections"); } }
        public static string title_store_items { get { return Get("title_store_items"); } }
        public static string title_store_margin { get { return Get("title_store_margin"); } }
        public static string title_store_margin_collection { get { return Get("title_store_margin_collection"); } }
        public static string title_store_your_store_main { get { return Get("title_store_your_store_main"); } }
        public static string title_store_your_store_updates { get { return Get("title_store_your_store_updates"); } }
        public static string title_transferring_to_your_online_store { get { return Get("title_transferring_to_your_online_store"); } }
        /// <summary>
        /// Trophy room column titles: date, experience, leaderboard, name, currency, trophies and
        /// type.
        /// </summary>
        public static string title_trophy_date { get { return Get("title_trophy_date"); } }
        public static string title_trophy_exp { get { return Get("title_trophy_exp"); } }
        public static string title_trophy_leaderboard { get { return Get("title_trophy_leaderboard"); } }
        public static string title_trophy_name { get { return Get("title_trophy_name"); } }
        /// <summary>
        /// Each trophy name has a _value_ term and an _empty variant. They are separate keys, and
        /// the caller chooses which one to read.
        /// </summary>
        public static string title_trophy_name_value_100_dollar_bill { get { return Get("title_trophy_name_value_100_dollar_bill"); } }
        public static string title_trophy_name_value_100_dollar_bill_empty { get { return Get("title_trophy_name_value_100_dollar_bill_empty"); } }
        public static string title_trophy_name_value_and_so_it_begins { get { return Get("title_trophy_name_value_and_so_it_begins"); } }
        public static string title_trophy_name_value_and_so_it_begins_empty { get { return Get("title_trophy_name_value_and_so_it_begins_empty"); } }
        public static string title_trophy_name_value_arrived { get { return Get("title_trophy_name_value_arrived"); } }
        public static string title_trophy_name_value_arrived_empty { get { return Get("title_trophy_name_value_arrived_empty"); } }
        public static string title_trophy_name_value_bigger_than_local_mart { get { return Get("title_trophy_name_value_bigger_than_local_mart"); } }
        /// <summary>
        /// The name is cut to _emp while the key ends _empty, and the literal has the whole key.
        /// The same happens further down with _empt.
        /// </summary>
        public static string title_trophy_name_value_bigger_than_local_mart_emp { get { return Get("title_trophy_name_value_bigger_than_local_mart_empty"); } }
        public static string title_trophy_name_value_come_on_in { get { return Get("title_trophy_name_value_come_on_in"); } }
        public static string title_trophy_name_value_come_on_in_empty { get { return Get("title_trophy_name_value_come_on_in_empty"); } }
        public static string title_trophy_name_value_first_dollar { get { return Get("title_trophy_name_value_first_dollar"); } }
        public static string title_trophy_name_value_first_dollar_empty { get { return Get("title_trophy_name_value_first_dollar_empty"); } }
        public static string title_trophy_name_value_getting_attention { get { return Get("title_trophy_name_value_getting_attention"); } }
        public static string title_trophy_name_value_getting_attention_empty { get { return Get("title_trophy_name_value_getting_attention_empty"); } }
        public static string title_trophy_name_value_k { get { return Get("title_trophy_name_value_k"); } }
        public static string title_trophy_name_value_k_empty { get { return Get("title_trophy_name_value_k_empty"); } }
        public static string title_trophy_name_value_look_at_you_go { get { return Get("title_trophy_name_value_look_at_you_go"); } }
        public static string title_trophy_name_value_look_at_you_go_empty { get { return Get("title_trophy_name_value_look_at_you_go_empty"); } }
        public static string title_trophy_name_value_moving_merchandise { get { return Get("title_trophy_name_value_moving_merchandise"); } }
        public static string title_trophy_name_value_moving_merchandise_empty { get { return Get("title_trophy_name_value_moving_merchandise_empty"); } }
        public static string title_trophy_name_value_salesman_of_the_month { get { return Get("title_trophy_name_value_salesman_of_the_month"); } }
        public static string title_trophy_name_value_salesman_of_the_month_empt { get { return Get("title_trophy_name_value_salesman_of_the_month_empty"); } }
        public static string title_trophy_name_value_talented { get { return Get("title_trophy_name_value_talented"); } }
        public static string title_trophy_name_value_talented_empty { get { return Get("title_trophy_name_value_talented_empty"); } }
        public static string title_trophy_name_value_this_is_real { get { return Get("title_trophy_name_value_this_is_real"); } }
        public static string title_trophy_name_value_this_is_real_empty { get { return Get("title_trophy_name_value_this_is_real_empty"); } }
        public static string title_trophy_name_value_words_of_mouth { get { return Get("title_trophy_name_value_words_of_mouth"); } }
        public static string title_trophy_name_value_words_of_mouth_empty { get { return Get("title_trophy_name_value_words_of_mouth_empty"); } }
        public static string title_trophy_name_value_you_know_your_work { get { return Get("title_trophy_name_value_you_know_your_work"); } }
        public static string title_trophy_name_value_you_know_your_work_empty { get { return Get("title_trophy_name_value_you_know_your_work_empty"); } }
        public static string title_trophy_jalvidor_money { get { return Get("title_trophy_jalvidor_money"); } }
        public static string title_trophy_trophies { get { return Get("title_trophy_trophies"); } }
        public static string title_trophy_type { get { return Get("title_trophy_type"); } }
        /// <summary>
        /// Trophy type values: income, sales and store visitors. Mapping a trophy's type to one of
        /// these properties happens outside this class.
        /// </summary>
        public static string title_trophy_type_value_income_in_usd { get { return Get("title_trophy_type_value_income_in_usd"); } }
        public static string title_trophy_type_value_sell { get { return Get("title_trophy_type_value_sell"); } }
        public static string title_trophy_type_value_visitors_to_the_store { get { return Get("title_trophy_type_value_visitors_to_the_store"); } }
        /// <summary>
        /// title_trophy_you_got and title_trophy_you_got_1 are separate keys. Here the _1 is part
        /// of the key, unlike the _1 added to some cut names above.
        /// </summary>
        public static string title_trophy_you_got { get { return Get("title_trophy_you_got"); } }
        public static string title_trophy_you_got_1 { get { return Get("title_trophy_you_got_1"); } }
        public static string title_trophy_you_will_get { get { return Get("title_trophy_you_will_get"); } }
        public static string title_welcome_screen_text { get { return Get("title_welcome_screen_text"); } }
        public static string title_welcome_screen_welcome { get { return Get("title_welcome_screen_welcome"); } }
        public static string title_wellcome_screen_have_an_account { get { return Get("title_wellcome_screen_have_an_account"); } }
        public static string title_your_store_is_ready_main { get { return Get("title_your_store_is_ready_main"); } }
        public static string title_your_store_is_ready_you_are_now_ready { get { return Get("title_your_store_is_ready_you_are_now_ready"); } }
        public static string trophy_room_share_it_button { get { return Get("trophy_room_share_it_button"); } }
        public static string tutorial_popup_title_skip { get { return Get("tutorial_popup_title_skip"); } }
        public static string tutorial_store_swipe_down_text { get { return Get("tutorial_store_swipe_down_text"); } }
        /// <summary>
        /// These unlocks_for_ terms pair with the available_for_ terms near the top, for the same
        /// two features.
        /// </summary>
        public static string unlocks_for_shop { get { return Get("unlocks_for_shop"); } }
        public static string unlocks_for_sms_newsletter { get { return Get("unlocks_for_sms_newsletter"); } }
        public static string use_symbols_keyboard { get { return Get("use_symbols_keyboard"); } }
        public static string virtual_wallet_expand_history_btn { get { return Get("virtual_wallet_expand_history_btn"); } }
        /// <summary>
        /// The when_social_media_ keys name steps of the tower tutorials, with notnative and notapi
        /// written into the keys. Each literal must keep its key's letters exactly as written,
        /// including tutorialnotnativel in the next key.
        /// </summary>
        public static string when_social_media_api_tower_tutorialnotnative_is_o { get { return Get("when_social_media_api_tower_tutorialnotnative_is_opened"); } }
        public static string when_social_media_api_tower_tutorialnotnativel_2_i { get { return Get("when_social_media_api_tower_tutorialnotnativel_2_is_opened"); } }
        public static string when_social_media_notapi_2_tower_tutorial_is_opene { get { return Get("when_social_media_notapi_2_tower_tutorial_is_opened"); } }
        public static string when_social_media_notapi_tower_tutorial_is_opened { get { return Get("when_social_media_notapi_tower_tutorial_is_opened"); } }
        /// <summary>
        /// These three keys contain a space in first time, and the names use an underscore there.
        /// The _2 and _3 are part of the keys.
        /// </summary>
        public static string when_text_messages_building_is_opened_first_time { get { return Get("when_text_messages_building_is_opened_first time"); } }
        public static string when_text_messages_building_is_opened_first_time_2 { get { return Get("when_text_messages_building_is_opened_first time_2"); } }
        public static string when_text_messages_building_is_opened_first_time_3 { get { return Get("when_text_messages_building_is_opened_first time_3"); } }
        /// <summary>
        /// The when_the_ tutorial keys add numbered steps for several buildings, but the step
        /// number sits in one of three places: after the building word, after building_is_opened,
        /// or at the very end. Composed keys therefore have to follow each key's own layout.
        /// </summary>
        public static string when_the_academy_building_is_opened_2_for_the_firs { get { return Get("when_the_academy_building_is_opened_2_for_the_first_time"); } }
        public static string when_the_academy_building_is_opened_3_for_the_firs { get { return Get("when_the_academy_building_is_opened_3_for_the_first_time"); } }
        public static string when_the_academy_building_is_opened_for_the_first_ { get { return Get("when_the_academy_building_is_opened_for_the_first_time"); } }
        public static string when_the_analitycscenter_2_building_is_opened_for_ { get { return Get("when_the_analitycscenter_2_building_is_opened_for_the_first_time"); } }
        public static string when_the_analitycscenter_3_building_is_opened_for_ { get { return Get("when_the_analitycscenter_3_building_is_opened_for_the_first_time"); } }
        public static string when_the_analitycscenter_building_is_opened_for_th { get { return Get("when_the_analitycscenter_building_is_opened_for_the_first_time"); } }
        public static string when_the_bank_building_is_opened_2_for_the_first_t { get { return Get("when_the_bank_building_is_opened_2_for_the_first_time"); } }
        public static string when_the_bank_building_is_opened_3_for_the_first_t { get { return Get("when_the_bank_building_is_opened_3_for_the_first_time"); } }
        public static string when_the_bank_building_is_opened_for_the_first_tim { get { return Get("when_the_bank_building_is_opened_for_the_first_time"); } }
        /// <summary>
        /// These three keys are identical up to where the names are cut, so the names add _1, _2
        /// and _3. _1 reads the key with no number, while _2 and _3 read the keys ending _2 and _3.
        /// </summary>
        public static string when_the_facebookpart_building_is_opened_for_the_f_1 { get { return Get("when_the_facebookpart_building_is_opened_for_the_first_time"); } }
        public static string when_the_facebookpart_building_is_opened_for_the_f_2 { get { return Get("when_the_facebookpart_building_is_opened_for_the_first_time_2"); } }
        public static string when_the_facebookpart_building_is_opened_for_the_f_3 { get { return Get("when_the_facebookpart_building_is_opened_for_the_first_time_3"); } }
        public static string when_the_inbox_building_2_is_opened_for_the_first_ { get { return Get("when_the_inbox_building_2_is_opened_for_the_first_time"); } }
        public static string when_the_inbox_building_3_is_opened_for_the_first_ { get { return Get("when_the_inbox_building_3_is_opened_for_the_first_time"); } }
        public static string when_the_inbox_building_is_opened_for_the_first_ti { get { return Get("when_the_inbox_building_is_opened_for_the_first_time"); } }
        public static string when_the_newsletter_building_is_opened_2_for_the_f { get { return Get("when_the_newsletter_building_is_opened_2_for_the_first_time"); } }
        public static string when_the_newsletter_building_is_opened_3_for_the_f { get { return Get("when_the_newsletter_building_is_opened_3_for_the_first_time"); } }
        public static string when_the_newsletter_building_is_opened_for_the_fir { get { return Get("when_the_newsletter_building_is_opened_for_the_first_time"); } }
        public static string when_the_templatedesign_building_2_is_opened_for_t { get { return Get("when_the_templatedesign_building_2_is_opened_for_the_first_time"); } }
        public static string when_the_templatedesign_building_3_is_opened_for_t { get { return Get("when_the_templatedesign_building_3_is_opened_for_the_first_time"); } }
        public static string when_the_templatedesign_building_4_is_opened_for_t { get { return Get("when_the_templatedesign_building_4_is_opened_for_the_first_time"); } }
        public static string when_the_templatedesign_building_is_opened_for_the { get { return Get("when_the_templatedesign_building_is_opened_for_the_first_time"); } }
        public static string when_the_trophyroom_building_is_opened_2_for_the_f { get { return Get("when_the_trophyroom_building_is_opened_2_for_the_first_time"); } }
        public static string when_the_trophyroom_building_is_opened_for_the_fir { get { return Get("when_the_trophyroom_building_is_opened_for_the_first_time"); } }
        /// <summary>
        /// Last term property. A new term added here or anywhere else in the class works the same
        /// way, because each property is independent and their order has no effect.
        /// </summary>
        public static string when_the_yourprofile_building_is_opened_for_the_fi { get { return Get("when_the_yourprofile_building_is_opened_for_the_first_time"); } }
    }
}
