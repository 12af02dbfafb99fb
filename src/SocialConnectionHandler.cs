using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Connects a social tower's network for SocialMediaBuldingPopup: signs in (Facebook through its
/// SDK, the web networks through WebViewPopup at GenerateUrl, Twitter through TwitterController) and
/// asks the server for the follower count, which goes on through MapEvents.FollowerCountAction and
/// puts the tower up.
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
	public static string FlickrOauthCallback = TwitterController.TwitterOauthCallback;
	public static string FlickrOauthVerifierKey = TwitterController.TwitterOauthVerifierKey;

	private const string VK_OAUTH_URL = "https://oauth.vk.com/authorize";
	private const string VK_REDIRECT_URL = "https://api.vk.com/blank.html";
	private const string LINKEDIN_OAUTH_URL = "https://www.linkedin.com/oauth/v2/authorization";
	private const string OK_OAUTH_URL = "https://connect.ok.ru/oauth/authorize";
	private const string OK_REDIRECT_URL = "http://api.backend.example/users/ok_auth_cb2";

	private void OnEnable()
	{
		RestEvents.Instance.getNOFFriendsAction += OnFollowersCountResponse;
		SocialController.Instance.facebookAuthTokenAction += OnFacebookSignedIn;
		SocialController.Instance.twitterAuthTokenAction += OnTwitterSignedIn;
	}

	private void OnDisable()
	{
		RestEvents.Instance.getNOFFriendsAction -= OnFollowersCountResponse;
		SocialController.Instance.facebookAuthTokenAction -= OnFacebookSignedIn;
		SocialController.Instance.twitterAuthTokenAction -= OnTwitterSignedIn;
	}

	/// <summary>
	/// The facebook tower signs in with read permissions (its friends are counted); the page park
	/// with the publish permissions, then the player picks a page.
	/// </summary>
	public void InitFacebook(SocialNetworkType networkType)
	{
		if (networkType == SocialNetworkType.facebook_page_park)
		{
			SocialController.Instance.facebookCotroller.LoginWithPublishPermissionsFacebook(result =>
			{
				if (FB.IsLoggedIn)
				{
					GetFacebookPages();
				}
			});
		}
		else
		{
			SocialController.Instance.facebookCotroller.LoginFacebook();
		}
	}

	/// <summary>
	/// The network's sign-in page; its redirect is the one WebViewPopup waits for. LinkedIn and OK
	/// hand their code to the backend, which is told the player's token in state.
	/// </summary>
	public string GenerateUrl(SocialNetworkType networkType)
	{
		switch (networkType)
		{
			case SocialNetworkType.vk:
				return VK_OAUTH_URL + "?client_id=YOUR_VK_APP_ID&display=mobile&response_type=token&scope=friends,wall,offline"
					+ "&redirect_uri=" + UrlHelper.Encode(VK_REDIRECT_URL);
			case SocialNetworkType.linkedin:
				return LINKEDIN_OAUTH_URL + "?client_id=YOUR_LINKEDIN_CLIENT_ID&response_type=code&scope=r_basicprofile%20w_share"
					+ "&redirect_uri=" + UrlHelper.Encode(WebViewPopup.LINKED_IN_REDIRECT) + "&state=" + UrlHelper.Encode(PlayerPrefsHelper.GetToken());
			default:
				return OK_OAUTH_URL + "?client_id=YOUR_OK_APP_ID&response_type=code&scope=VALUABLE_ACCESS;LONG_ACCESS_TOKEN"
					+ "&redirect_uri=" + UrlHelper.Encode(OK_REDIRECT_URL) + "&state=" + UrlHelper.Encode(PlayerPrefsHelper.GetToken());
		}
	}

	/// <summary>
	/// Lists the signed-in player's Facebook pages in FacebookChoosePagePopup.
	/// </summary>
	public void GetFacebookPages()
	{
		SocialController.Instance.facebookCotroller.GetFacebookPageList(true, null);
	}

	private void OnFacebookSignedIn(string accessToken, string userId)
	{
		RestController.Instance.GetNofFriendsRequestById(SocialHelper.ConvertLocalType(SocialNetworkType.facebook), userId);
	}

	private void OnTwitterSignedIn(string oauthToken, string oauthTokenSecret, string userId)
	{
		RestController.Instance.GetNofFriendsRequestById(SocialHelper.ConvertLocalType(SocialNetworkType.twitter), userId);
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
