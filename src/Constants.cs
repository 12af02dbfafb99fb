/// <summary>
/// Holds string keys, named and valued as bundle keys or data keys, grouped by feature:
/// construction, store building, academy, analytics, bank, inbox, newsletter and SMS, marketing,
/// web view, sharing, design, trophies, profile, building updates, missions and domains. A key
/// matches by its text, not by the field name, so code that writes an entry and code that reads it
/// must use the same value. Because the members are const, each value is compiled into every
/// caller, so a changed value takes effect only where code is rebuilt.
/// </summary>
public static class Constants
{
	/// <summary>
	/// Spelled DESING, unlike DESIGN_TEXTURE_BUNDLE_KEY further down; the two values differ, so
	/// they are separate keys and not aliases.
	/// </summary>
	public const string DESING_TEXTURE_BUNDLE_KEY = "desing_texture_bundle_key";

	/// <summary>
	/// Construction group: building, auto-select, and info and info-sprite keys.
	/// </summary>
	public const string CONSTRUCTION_BUILDING_BUNDLE_KEY = "construction_building_bundle_key";

	public const string CONSTRUCTION_AUTOSELECT_KEY = "construction_autoselect_key";

	public const string CONSTRUCTION_INFO_BUNDLE_KEY = "construction_info_bundle_key";

	public const string CONSTRUCTION_INFO_SPRITE_KEY = "construction_info_sprite_key";

	/// <summary>
	/// Single key for social building data.
	/// </summary>
	public const string SOCIAL_BUILDING_BUNDLE_KEY = "social_building_bundle_key";

	/// <summary>
	/// The store building group runs to the border margin key and covers shop, category tree, level
	/// and subcategory margins, sub-categories, user info, stuff list, subcategory title and shop
	/// data change.
	/// </summary>
	public const string STORE_BUILDING_SHOP_BUNDLE_KEY = "store_building_shop_bundle_key";

	public const string STORE_BUILDING_CATEGORIES_TREE_BUNDLE_KEY = "store_building_categories_tree_bundle_key";

	public const string STORE_BUILDING_LEVEL_MARGIN_BUNDLE_KEY = "store_building_level_margin_bundle_key";

	public const string STORE_BUILDING_ALL_SUB_CATEGORIES_BUNDLE_KEY = "store_building_all_sub_categories_bundle_key";

	public const string STORE_BUILDING_USER_INFO_BUNDLE_KEY = "store_building_user_info_bundle_key";

	/// <summary>
	/// These two have no store prefix, so going by name they are general building keys for level
	/// count and available upgrades.
	/// </summary>
	public const string BUILDING_LEVEL_COUNT_BUNDLE_KEY = "building_level_count_bundle_key";

	public const string BUILDING_AVAILABLE_UPGRADES_BUNDLE_KEY = "building_available_upgrades_bundle_key";

	public const string STORE_BUILDING_STUFF_LIST_BUNDLE_KEY = "store_building_stuff_list_bundle_key";

	public const string STORE_BUILDING_SUBCATEGORY_TITLE_BUNDLE_KEY = "store_building_subcategory_title_bundle_key";

	public const string STORE_BUILDING_CHANGE_SHOP_DATA_KEY = "store_building_change_shop_data_key";

	public const string STORE_BUILDING_SUBCATEGORY_MARGIN_BUNDLE_KEY = "store_building_subcategory_margin_bundle_key";

	public const string STORE_BUILDING_BORDER_MARGIN_BUNDLE_KEY = "store_building_border_margin_bundle_key";

	/// <summary>
	/// Product count keys for all and excluded products; their values end in count_key rather than
	/// bundle_key.
	/// </summary>
	public const string STORE_PRODUCTS_ALL_COUNT_KEY = "store_products_all_count_key";

	public const string STORE_PRODUCTS_EXCLUDED_COUNT_KEY = "store_products_excluded_count_key";

	public const string LEVEL_UP_BUNDLE_KEY = "level_up_bundle_key";

	/// <summary>
	/// Per-item stuff keys for data, texture, price, product id and subcategory id, all sharing the
	/// store_building_stuff_ prefix in their values.
	/// </summary>
	public const string STORE_BUILDING_STUFF_DATA_BUNDLE_KEY = "store_building_stuff_data_bundle_key";

	public const string STORE_BUILDING_STUFF_TEXTURE_BUNDLE_KEY = "store_building_stuff_texture_bundle_key";

	public const string STORE_BUILDING_STUFF_PRICE_BUNDLE_KEY = "store_building_stuff_price_bundle_key";

	public const string STORE_BUILDING_STUFF_PRODUCT_ID_BUNDLE_KEY = "store_building_stuff_product_id_bundle_key";

	public const string STORE_BUILDING_STUFF_SUBCATEGORY_ID_BUNDLE_KEY = "store_building_stuff_subcategory_id_bundle_key";

	/// <summary>
	/// Daily bonus popup data, then the final name of a purchased domain.
	/// </summary>
	public const string DAILYBONUS_POPUP_DATA_BUNDLE_KEY = "dailybonus_popup_data_bundle_key";

	public const string PURCHASE_DOMAIN_FINAL_NAME_BUNDLE_KEY = "purchase_domain_final_name_bundle_key";

	/// <summary>
	/// Academy video keys, social and plain, plus the logo sprite and the social icon and name
	/// shown with a video.
	/// </summary>
	public const string ACADEMY_POPUP_SOCIAL_VIDEO_DATA_BUNDLE_KEY = "academy_popup_social_video_data_bundle_key";

	public const string ACADEMY_POPUP_VIDEO_DATA_BUNDLE_KEY = "academy_popup_video_data_bundle_key";

	public const string ACADEMY_POPUP_VIDEO_LOGO_SPRITE_BUNDLE_KEY = "academy_popup_video_logo_sprite_bundle_key";

	public const string ACADEMY_POPUP_VIDEO_SOCIAL_ICON_BUNDLE_KEY = "academy_popup_video_social_icon_bundle_key";

	public const string ACADEMY_POPUP_VIDEO_SOCIAL_NAME_BUNDLE_KEY = "academy_popup_video_social_name_bundle_key";

	/// <summary>
	/// Two piwik keys, one for the analytics center and one for the store building.
	/// </summary>
	public const string ANALITIC_PIWIK_CENTER_BUNDLE_KEY = "analitic_piwik_center_bundle_key";

	public const string STORE_BUILDING_PIWIK_BUNDLE_KEY = "store_building_piwik_bundle_key";

	/// <summary>
	/// Analytics detail group: id, domain, key, type, data and additional data, all under the
	/// analytic_detail_piwik_ prefix in their values.
	/// </summary>
	public const string ANALYTIC_DETAIL_PIWIK_ID_BUNDLE_KEY = "analytic_detail_piwik_id_bundle_key";

	public const string ANALYTIC_DETAIL_PIWIK_DOMAIN_BUNDLE_KEY = "analytic_detail_piwik_domain_bundle_key";

	public const string ANALYTIC_DETAIL_PIWIK_KEY_BUNDLE_KEY = "analytic_detail_piwik_key_bundle_key";

	public const string ANALYTIC_DETAIL_PIWIK_TYPE_BUNDLE_KEY = "analytic_detail_piwik_type_bundle_key";

	public const string ANALYTIC_DETAIL_PIWIK_DATA_BUNDLE_KEY = "analytic_detail_piwik_data_bundle_key";

	public const string ANALYTIC_DETAIL_PIWIK_ADITIONAL_DATA_BUNDLE_KEY = "analytic_detail_piwik_aditional_data_bundle_key";

	/// <summary>
	/// Bank keys for balance, history, withdrawal statuses, and the expanded history title and
	/// list.
	/// </summary>
	public const string BANK_BALANCE_BUNDLE_KEY = "bank_balance_bundle_key";

	public const string BANK_HISTORY_BUNDLE_KEY = "bank_history_bundle_key";

	public const string BANK_WITHDRAWAL_STATUSES_BUNDLE_KEY = "bank_withdrawal_statuses_bundle_key";

	public const string BANK_EXPANDED_TITLE_BUNDLE_KEY = "bank_expanded_title_bundle_key";

	public const string BANK_EXPANDED_LIST_BUNDLE_KEY = "bank_expanded_list_bundle_key";

	/// <summary>
	/// Two log history keys, told apart only by their rfb and hst suffixes.
	/// </summary>
	public const string LOG_HISTORY_RFB_BUNDLE_KEY = "log_history_rfb_bundle_key";

	public const string LOG_HISTORY_HST_BUNDLE_KEY = "log_history_hst_bundle_key";

	/// <summary>
	/// Inbox keys for the message list, one message's detail, system updates and the replay title.
	/// </summary>
	public const string INBOX_MESSAGES_BUNDLE_KEY = "inbox_messages_bundle_key";

	public const string INBOX_MESSAGE_DETAIL_BUNDLE_KEY = "inbox_message_detail_bundle_key";

	public const string INBOX_SYSTEM_UPDATES_BUNDLE_KEY = "inbox_system_updates_bundle_key";

	public const string INBOX_REPLAY_TITLE_BUNDLE_KEY = "inbox_replay_title_bundle_key";

	public const string SM_PRODUCTS_RESPONSE_BUNDLE_KEY = "sm_products_response_bundle_key";

	/// <summary>
	/// Newsletter and SMS template keys. The title and description constants carry
	/// newsletter_add_collection_ values, so readers and writers match on that text, not on the
	/// constant name.
	/// </summary>
	public const string NEWSLETTER_SMS_TEMPLATE_ID_BUNDLE_KEY = "newsletter_sms_template_id_bundle_key";

	public const string NEWSLETTER_SMS_TEMPLATE_TITLE_BUNDLE_KEY = "newsletter_add_collection_title_bundle_key";

	public const string NEWSLETTER_SMS_TEMPLATE_DESCRIPTION_BUNDLE_KEY = "newsletter_add_collection_description_bundle_key";

	/// <summary>
	/// Newsletter collection size, product category id and name, sent-message count, archive utm
	/// campaign and archive type.
	/// </summary>
	public const string NEWSLETTER_ADD_COLLECTION_NUMBER_OF_PRODUCTS_BUNDLE_KEY = "newsletter_add_collection_number_of_products_bundle_key";

	public const string NEWSLETTER_PRODUCT_CATEGORY_ID_BUNDLE_KEY = "newsletter_product_category_id_bundle_key";

	public const string NEWSLETTER_PRODUCT_CATEGORY_NAME_BUNDLE_KEY = "newsletter_product_category_name_bundle_key";

	public const string NEWSLETTER_SMS_NUMBER_OF_SENT_MESSAGES_BUNDLE_KEY = "newsletter_sms_number_of_sent_messages_bundle_key";

	public const string NEWSLETTER_ARCHIVE_UTM_CAMPAIGN_BUNDLE_KEY = "newsletter_archive_utm_campaign_bundle_key";

	public const string NEWSLETTER_ARCHIVE_TYPE_BUNDLE_KEY = "newsletter_archive_type_bundle_key";

	/// <summary>
	/// Newsletter building keys for level data, available upgrades and building type.
	/// </summary>
	public const string NEWSLETTER_BUILDING_LEVEL_DATA_BUNDLE_KEY = "newsletter_building_level_data_bundle_key";

	public const string NEWSLETTER_AVAILABLE_UPGRADES_BUNDLE_KEY = "newsletter_available_upgrades_bundle_key";

	public const string NEWSLETTER_BUIDLING_TYPE_BUNDLE_KEY = "newsletter_buidling_type_bundle_key";

	/// <summary>
	/// Terms and conditions keys, with and without confirmation, then the email key passed from
	/// login to the forgot flow.
	/// </summary>
	public const string TERMS_CONDITIONS_BUNDLE_KEY = "terms_conditions_bundle_key";

	public const string TERMS_CONDITIONS_NO_CONFIRM_BUNDLE_KEY = "terms_conditions_no_confirm_bundle_key";

	public const string LOGIN_TO_FORGOT_EMAIL_BUNDLE_KEY = "login_to_forgot_email_bundle_key";

	/// <summary>
	/// Marketing keys: subcategory id and the social network's name, type and products count.
	/// </summary>
	public const string MARKETING_SUBCATEGORY_ID_BUNDLE_KEY = "marketing_subcategory_id_bundle_key";

	public const string MARKETING_SOCIAL_NAME_BUNDLE_KEY = "marketing_social_name_bundle_key";

	public const string MARKETING_SOCIAL_TYPE_BUNDLE_KEY = "marketing_social_type_bundle_key";

	public const string MARKETING_SOCIAL_PRODUCTS_COUNT_BUNDLE_KEY = "marketing_social_products_count_bundle_key";

	/// <summary>
	/// Web view keys for sound, the URL and the social media type.
	/// </summary>
	public const string WEB_VIEW_SOUND_BUNDLE_KEY = "web_view_sound_bundle_key";

	public const string WEB_URL_BUNDLE_KEY = "web_url_bundle_key";

	public const string WEB_SOCIAL_MEDIAL_TYPE_BUNDLE_KEY = "web_social_medial_type_bundle_key";

	/// <summary>
	/// Facebook share keys: network type, texture, description and product id.
	/// </summary>
	public const string SHARE_FACEBOOK_NETWORK_TYPE_BUNDLE_KEY = "share_facebook_network_type_bundle_key";

	public const string SHARE_FACEBOOK_TEXTURE_BUNDLE_KEY = "share_facebook_texture_bundle_key";

	public const string SHARE_FACEBOOK_DESCRITPION_BUNDLE_KEY = "share_facebook_descritpion_bundle_key";

	public const string SHARE_FACEBOOK_PRODUCT_ID_BUNDLE_KEY = "share_facebook_product_id_bundle_key";

	public const string FACEBOOK_PAGES_BUNDLE_KEY = "facebook_pages_bundle_key";

	/// <summary>
	/// Design keys for the WP theme, the texture and the chosen design.
	/// </summary>
	public const string DESIGN_WP_THEME_BUNDLE_KEY = "design_wp_theme_bundle_key";

	public const string DESIGN_TEXTURE_BUNDLE_KEY = "design_texture_bundle_key";

	public const string DESIGN_CHOSEN_BUNDLE_KEY = "design_chosen_bundle_key";

	/// <summary>
	/// Trophy room keys; the detail instance value ends in _bundle without a trailing _key.
	/// </summary>
	public const string TROPHY_ROOM_ACHIVEMENTS_BUNDLE_KEY = "trophy_room_achivements_bundle_key";

	public const string TROPHY_ROOM_ACHIVEMENTS_DETAIL_BUNDLE_KEY = "trophy_room_achivements_detail_bundle_key";

	public const string TROPHY_ROOM_DETAIL_INSTANCE_BUNDLE = "trophy_room_detail_instance_bundle";

	/// <summary>
	/// Profile and country entries use a data_key suffix rather than bundle_key.
	/// </summary>
	public const string USER_PROFILE_DATA_KEY = "user_profile_data_key";

	public const string COUNTRIES_DATA_KEY = "countries_data_key";

	/// <summary>
	/// Building update keys: message, confirm and cancel actions, type, price and level.
	/// </summary>
	public const string UPDATE_BUILDING_MESSAGE_BUNDLE_KEY = "update_building_message_bundle_key";

	public const string UPDATE_BUILDING_CONFIRM_ACTION_BUNDLE_KEY = "update_building_confirm_action_bundle_key";

	public const string UPDATE_BUILDING_CANCEL_ACTION_BUNDLE_KEY = "update_building_cancel_action_bundle_key";

	public const string UPDATE_BUILDING_TYPE_BUNDLE_KEY = "update_building_type_bundle_key";

	public const string UPDATE_BUILDING_PRICE_BUNDLE_KEY = "update_building_price_bundle_key";

	public const string UPDATE_BUILDING_LEVEL_BUNDLE_KEY = "update_building_level_bundle_key";

	/// <summary>
	/// Mission list data and mission step data.
	/// </summary>
	public const string MISSIONS_DATA_BUNDLE_KEY = "missions_data_bundle_key";

	public const string MISSIONS_STEPS_DATA_BUNDLE_KEY = "missions_steps_data_bundle_key";

	/// <summary>
	/// Confirm-email detail, then MTP title and message keys.
	/// </summary>
	public const string CONFIRM_EMAIL_DETAIL_BUNDLE_KEY = "confirm_email_detail_bundle_key";

	public const string MTP_TITLE_BUNDLE_KEY = "mtp_title_bundle_key";

	public const string MTP_MESSAGE_BUNDLE_KEY = "mtp_message_bundle_key";

	/// <summary>
	/// Domain keys: own-domain zones, domain shop data and whether an own domain is free.
	/// </summary>
	public const string ADD_OWN_DOMAIN_ZONES_BUNDLE_KEY = "add_own_domain_zones_bundle_key";

	public const string DOMAIN_SHOP_DATA_BUNDLE_KEY = "domain_shop_data_bundle_key";

	public const string OWN_DOMAIN_IS_FREE_TYPE_BUNDLE_KEY = "own_domain_is_free_type_bundle_key";

	/// <summary>
	/// Shop ids tracked by analytics.
	/// </summary>
	public const string ANALYTICS_TRACK_SHOP_IDS_BUNDLE_KEY = "analytics_track_shop_ids_bundle_key";

	/// <summary>
	/// Settings keys for a language name and user info, then airport sales shipment data.
	/// </summary>
	public const string CHANGE_LANGUAGE_NAME_KEY = "change_language_name_key";

	public const string USER_INFO_SETTINGS_DATA_KEY = "user_info_settings_data_key";

	public const string AIRPORT_SALSE_SHIPMENT_DATA_KEY = "airport_salse_shipment_data_key";
}
