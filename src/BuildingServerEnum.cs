/// <summary>
/// Building ids start at 101 and count up, so analytics_center is 111.
/// </summary>
public enum BuildingServerEnum
{
	shop = 101,
	academy,
	sms,
	newsletter,
	email,
	template_designs,
	facebook_page_park,
	virtual_wallet,
	trophy_room,
	your_profile,
	analytics_center
}
