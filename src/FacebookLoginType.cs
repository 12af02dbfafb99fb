/// <summary>
/// Facebook login contexts: app login 0, page park 1, building 2.
/// </summary>
public enum FacebookLoginType
{
	APP_LOGIN = 0,
	FACEBOOK_PAGE_PARK,
	FACEBOOK_BUILDING
}
