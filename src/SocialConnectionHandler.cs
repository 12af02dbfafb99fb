using UnityEngine;

/// <summary>
/// Connects a social tower's network for SocialMediaBuldingPopup: builds the network's sign-in
/// address for WebViewPopup, which reads the redirect and asks the server for the follower count;
/// the count is then handed on through MapEvents.FollowerCountAction, which puts the tower up.
/// </summary>
public class SocialConnectionHandler : MonoBehaviour
{
	/// <summary>
	/// Server ids of the networks (the ids SocialHelper.ConvertLocalType gives).
	/// </summary>
	public enum SocialTypeOauth
	{
		FACEBOOK = 1,
		GOOGLE = 2,
		TWITTER = 3,
		VKONTAKTE = 4,
		INSTAGRAM = 5,
		LINKEDIN = 6,
		TUMBLR = 7,
		SWARM = 8,
		FLICKR = 9,
		OK = 10,
		FACEBOOK_PAGE_PARK = 15,
		WHATSAPP = 16,
		PINTEREST = 17,
		SNAPCHAT = 18,
		WEIBO = 19,
		WECHAT = 20,
		TELEGRAM = 21,
		VIBER = 22,
		NONE = 200
	}

	/// <summary>
	/// Callback of the OAuth 1.0a sign-ins (Flickr, and Twitter, which uses the same handler); the
	/// redirect to it carries the verifier.
	/// </summary>
	public static string FlickrOauthCallback = "https://auth.app.example/__/auth/handler";
	public static string FlickrOauthVerifierKey = "oauth_verifier=";

	private const string FACEBOOK_OAUTH_URL = "https://www.facebook.com/dialog/oauth";
	private const string VK_OAUTH_URL = "https://oauth.vk.com/authorize";
	private const string VK_REDIRECT_URL = "https://api.vk.com/blank.html";
	private const string LINKEDIN_OAUTH_URL = "https://www.linkedin.com/oauth/v2/authorization";
	private const string OK_OAUTH_URL = "https://connect.ok.ru/oauth/authorize";
	private const string OK_REDIRECT_URL = "http://api.backend.example/users/ok_auth_cb2";

	private void OnEnable()
	{
		RestEvents.Instance.getNOFFriendsAction += OnFollowersCountResponse;
	}

	private void OnDisable()
	{
		RestEvents.Instance.getNOFFriendsAction -= OnFollowersCountResponse;
	}

	/// <summary>
	/// Signs in to Facebook in the web view: the profile for the facebook tower (its friends are
	/// counted), the pages for the page park (the player then picks a page).
	/// </summary>
	public void InitFacebook(SocialNetworkType networkType)
	{
		Bundle bundle = new Bundle();
		bundle.AddKey("web_url_bundle_key", GenerateUrl(networkType));
		bundle.AddKey("web_social_medial_type_bundle_key", networkType);
		ScreenController.Instance.ShowPopupOnMapOver("WebViewPopup", bundle);
	}

	/// <summary>
	/// The network's sign-in page; its redirect is the one WebViewPopup waits for. Networks
	/// without a web sign-in give an empty string.
	/// </summary>
	public string GenerateUrl(SocialNetworkType networkType)
	{
		switch (networkType)
		{
			case SocialNetworkType.facebook:
				return FACEBOOK_OAUTH_URL + "?client_id=YOUR_FACEBOOK_APP_ID&response_type=token&scope=public_profile,user_friends"
					+ "&redirect_uri=" + UrlHelper.Encode(WebViewPopup.REDIRECT_ULR + "/");
			case SocialNetworkType.facebook_page_park:
				return FACEBOOK_OAUTH_URL + "?client_id=YOUR_FACEBOOK_APP_ID&response_type=token&scope=public_profile,manage_pages,publish_pages"
					+ "&redirect_uri=" + UrlHelper.Encode(WebViewPopup.REDIRECT_ULR + "/");
			case SocialNetworkType.vk:
				return VK_OAUTH_URL + "?client_id=YOUR_VK_APP_ID&display=mobile&response_type=token&scope=friends,wall,offline"
					+ "&redirect_uri=" + UrlHelper.Encode(VK_REDIRECT_URL);
			case SocialNetworkType.linkedin:
				return LINKEDIN_OAUTH_URL + "?client_id=YOUR_LINKEDIN_CLIENT_ID&response_type=code&scope=r_basicprofile%20w_share"
					+ "&redirect_uri=" + UrlHelper.Encode(WebViewPopup.LINKED_IN_REDIRECT);
			case SocialNetworkType.odnoklasnuku:
				return OK_OAUTH_URL + "?client_id=YOUR_OK_APP_ID&response_type=code&scope=VALUABLE_ACCESS;LONG_ACCESS_TOKEN"
					+ "&redirect_uri=" + UrlHelper.Encode(OK_REDIRECT_URL);
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Lists the signed-in player's Facebook pages in FacebookChoosePagePopup.
	/// </summary>
	public void GetFacebookPages()
	{
		SocialController.Instance.facebookCotroller.GetFacebookPageList(true, null);
	}

	/// <summary>
	/// A follower count from the server: networks that count followers use nof_followers, the
	/// others nof_friends.
	/// </summary>
	private void OnFollowersCountResponse(GetNOFFreindsOrFollowersResponse response)
	{
		ScreenController.Instance.HideLoader();
		int count = 0;
		if (response.data != null && response.data.data != null)
		{
			string value = string.IsNullOrEmpty(response.data.data.nof_followers) ? response.data.data.nof_friends : response.data.data.nof_followers;
			int.TryParse(value, out count);
		}
		MapEvents.Instance.OnFollowerCount(count);
	}
}
