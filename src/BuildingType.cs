/// <summary>
/// Building kinds are numbered 0 to 10, in a different order from BuildingServerEnum.
/// </summary>
public enum BuildingType
{
	SHOP = 0,
	FACEBOOK_PAGE_PARK,
	EMAIL,
	TEMPLATE_DESIGNS,
	NEWSLETTER,
	SMS,
	VIRTUAL_WALLET,
	ACADEMY,
	ANALYTICS_CENTER,
	TROPHY_ROOM,
	YOUR_PROFILE
}
