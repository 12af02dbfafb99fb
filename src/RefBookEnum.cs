/// <summary>
/// Reference book kinds numbered from 0, so languages, the last, is 14.
/// </summary>
public enum RefBookEnum
{
	building_levels = 0,
	platforms,
	user_types,
	sex,
	countries,
	clipart,
	social_networks,
	themes_wp,
	payment_methods,
	withdrawal_statuses,
	adm_pan_sn_connected_lov,
	adm_pan_sn_followers_lov,
	adm_pan_total_sales_lov,
	domain_zones,
	languages
}
