/*
 * Connects the game to Facebook through the Facebook Unity SDK and the Graph API. Start
 * initialises the SDK. A read-permission login passes the current token string and user id to
 * SocialController, while a publish-permission login only logs what was granted. Web requests
 * through ObservableWWW fetch the user's pages, fetch profile data and post links to a feed.
 * RefreshPageAccessToken stores the chosen page's token in PlayerPrefsHelper, and
 * FacebookPageParkShare later posts with that token. When a response says the access token failed
 * validation, the page-list path logs out and restarts login, and the share path clears the stored
 * page id and logs out.
 */
using System;
using System.Collections;
using I2.Loc;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;

using Facebook.Unity;
using System.Collections.Generic;
using System.Linq;

public class FacebookController : MonoBehaviour
{
    SocialNetworkType networkType;
    
    public const string PUBLISH_ACTIONS_PERMISSIONS = "publish_actions";
    public const string MANAGE_PAGES_PERMISSIONS = "manage_pages";
    public const string PUBLISH_PAGES_PERMISSIONS = "publish_pages";
    public const string FACEBOOK_VALIDATING_TOKEN = "Error validating access token";
    
    /// <summary>
    /// Set only when initialisation finds a saved access token. If init completes without one, it
    /// stays false and LogEvent sends nothing.
    /// </summary>
    bool isInited = false;

	private void Start()
	{
		// FB.Init completes asynchronously, so the SDK's token is only available once
		// OnInitComplete runs.
		FB.Init(OnInitComplete, OnHideUnity);
	}

    void OnInitComplete()
    {
        if (AccessToken.CurrentAccessToken != null)
        {
            Debug.Log(AccessToken.CurrentAccessToken.ToString());
            isInited = true;
            // A saved token is refreshed right after init through the mobile SDK call, and the
            // result is only logged.
            RefreshAccessToken();
        }
    }

    void OnHideUnity(bool isGameShown)
	{
	}

	public void LoginFacebook()
	{
        var perms = new List<string>()
		{ 
            "public_profile", 
            "email"
		};

		// The login dialog opens only when the user is not logged in or public_profile is missing
		// from the token. Otherwise the existing token is handed on without a dialog.
		if (!FB.IsLoggedIn || !IsReadPermissionsGranted())
		{
			FB.LogInWithReadPermissions(perms, AuthCallbackRead);
		}
		else
		{
			AccessTokenCallback();
		}
	}
	/// <summary>
	/// Reached only from LoginFacebook after FB.IsLoggedIn and the public_profile check have
	/// passed, so CurrentAccessToken is set here.
	/// </summary>
	void AccessTokenCallback()
	{
		Debug.Log("AccessTokenCallback0: ");

        AccessToken aToken = AccessToken.CurrentAccessToken;
        SocialController.Instance.OnFacebookAuthTokenResponse(aToken.TokenString, aToken.UserId);
    }

    /// <summary>
    /// Requests the three page and publish permissions. The callback logs what was granted and does
    /// not notify SocialController.
    /// </summary>
    public void LoginWithPublishPermissionsFacebook()
    {
        var perms = new List<string>()
		{
            PUBLISH_ACTIONS_PERMISSIONS,
		    MANAGE_PAGES_PERMISSIONS,
		    PUBLISH_PAGES_PERMISSIONS
		};
        FB.LogInWithPublishPermissions(perms, AuthCallbackPublish);
    }

    /// <summary>
    /// Same permission set, but the caller supplies the callback that receives the login result.
    /// </summary>
    public void LoginWithPublishPermissionsFacebook(FacebookDelegate<ILoginResult> result)
    {
        var perms = new List<string>()
        {
            PUBLISH_ACTIONS_PERMISSIONS,
            MANAGE_PAGES_PERMISSIONS,
            PUBLISH_PAGES_PERMISSIONS
        };
        FB.LogInWithPublishPermissions(perms, result);
    }

    /// <summary>
    /// Goes through SocialController's controller instance rather than this one, and ends in
    /// AuthCallbackPublish.
    /// </summary>
    public void LoginWithPublishPermissionsForce()
    {
        SocialController.Instance.facebookCotroller.LoginWithPublishPermissionsFacebook(AuthCallbackPublish);
    }

    /// <summary>
    /// The result object is not inspected: success is judged by FB.IsLoggedIn, and a cancelled or
    /// failed login shows the cancel-authorization toast.
    /// </summary>
    private void AuthCallbackRead(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
            Debug.Log(aToken.UserId);
		    foreach (string perm in aToken.Permissions)
		    {
				Debug.Log(perm);
			}
		    Debug.Log("AccessTokenCallback1: ");

            SocialController.Instance.OnFacebookAuthTokenResponse(aToken.TokenString, aToken.UserId);
        }
        else
        {
            ShowMessage(ScriptLocalization.social_building_popup_cancel_authorization_txt);
        }
    }

    private void AuthCallbackPublish(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
            Debug.Log(aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
        }
        else
        {
            ShowMessage(ScriptLocalization.social_building_popup_cancel_authorization_txt);
        }
    }
    
    /// <summary>
    /// Returns true as soon as public_profile appears among the token's permissions. Email is not
    /// checked.
    /// </summary>
    public bool IsReadPermissionsGranted()
	{
		if (FB.IsLoggedIn)
		{
		    AccessToken aToken = AccessToken.CurrentAccessToken;
		    Debug.Log(aToken);
		    foreach (string perm in aToken.Permissions)
		    {
		        Debug.Log("perm: " + perm);
				if (perm.Equals("public_profile"))
				{
				    return true;
                }
			}
		}
		return false;
	}

	/// <summary>
	/// All three publish permissions must be present. When not logged in, this also shows the
	/// cancel-authorization toast before returning false.
	/// </summary>
	public bool IsPublishPermissionsGranted()
	{
		if (FB.IsLoggedIn)
		{
		    AccessToken aToken = AccessToken.CurrentAccessToken;
		    Debug.Log(aToken);
            var combinedList = new List<string>();
            foreach (string perm in aToken.Permissions)
		    {
		        Debug.Log(perm);
		        combinedList.Add(perm);
		    }
            if (combinedList.Contains(PUBLISH_ACTIONS_PERMISSIONS)
                               && combinedList.Contains(MANAGE_PAGES_PERMISSIONS)
                               && combinedList.Contains(PUBLISH_PAGES_PERMISSIONS))
            {
                return true;
            }
        }
		else
		{
            ShowMessage(ScriptLocalization.social_building_popup_cancel_authorization_txt);
        }
		return false;
	}

    public void RefreshAccessToken()
    {
        // Uses FB.Mobile, and RefreshCallback only logs the resulting state.
        FB.Mobile.RefreshCurrentAccessToken(RefreshCallback);
    }

    private void RefreshCallback(IAccessTokenRefreshResult result)
    {
        if (FB.IsLoggedIn)
        {
            Debug.Log("RefreshCallback0: ");
            AccessToken aToken = AccessToken.CurrentAccessToken;
            Debug.Log(aToken);
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
        }
        else
        {
            Debug.Log("RefreshCallback1: ");
        }
    }

    /// <summary>
    /// Hides the loader first and shows it again only when a request is actually sent. It returns
    /// silently when the user is not logged in or has no user id, and then pageCallback never runs.
    /// </summary>
    public void GetFacebookPageList(bool showPopup, Action<string, string> pageCallback)
    {
        ScreenController.Instance.HideLoader();

        if (!FB.IsLoggedIn)
        {
            return;
        }

        AccessToken accessToken = AccessToken.CurrentAccessToken;

        string user_id = accessToken.UserId;
        string access_token = accessToken.TokenString;
        
        Debug.Log("facebookRawResult.user_id: " + user_id);

        if (user_id != null)
        {
            ScreenController.Instance.ShowLoader();
            string accountsUrl = "https://graph.facebook.com/" + user_id + "/accounts?access_token=" + access_token;

            // Success goes to GetFacebookUserPages with the raw JSON, and failure goes to
            // ParseGetPages.
            ObservableWWW.Get(accountsUrl).Subscribe(
                x => GetFacebookUserPages(x, showPopup, pageCallback),
                ex => ParseGetPages(ex)
            );
        }
    }

    /// <summary>
    /// A token-validation failure triggers logout followed by a fresh login. Any other error goes
    /// to the shared REST response handler.
    /// </summary>
    void ParseGetPages(Exception ex)
    {
        Debug.Log("ParseGetPages error message:" + ex.Message);
        if (((WWWErrorException)ex).Text.Contains(FACEBOOK_VALIDATING_TOKEN))
        {
            OnFacebookLogout();
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError((WWWErrorException)ex);
        }
    }


    public void OnFacebookLogout()
    {
        if (FB.IsLoggedIn)
        {
            // FB.LogOut may not clear the logged-in state immediately, so a coroutine watches for
            // it.
            FB.LogOut();
            StartCoroutine("CheckForSuccussfulLogout");
        }
    }

    /// <summary>
    /// Polls every 0.1 s by starting a new run of itself. Once logged out, it hides the loader and
    /// opens the read-permission login, so an invalid token leads straight to a new login dialog.
    /// </summary>
    IEnumerator CheckForSuccussfulLogout()
    {
        if (FB.IsLoggedIn)
        {
            yield return new WaitForSeconds(0.1f);

            StartCoroutine("CheckForSuccussfulLogout");
        }
        else
        {
            ScreenController.Instance.HideLoader();
            SocialController.Instance.facebookCotroller.LoginFacebook();
        }
    }

    /// <summary>
    /// With an empty or missing page list, popup mode shows a no-pages toast and silent mode does
    /// nothing, so pageCallback is not called.
    /// </summary>
    void GetFacebookUserPages(string response, bool showPopup, Action <string, string> pageCallback)
    {
        Debug.Log("response received");

        ScreenController.Instance.HideLoader();

        FacebookPageListResponse facebookPageListResponse = JsonConvert.DeserializeObject<FacebookPageListResponse>(response);

        if (facebookPageListResponse != null && facebookPageListResponse.data != null && facebookPageListResponse.data.Count > 0)
        {
            if (showPopup)
            {
                // The page-choice popup receives the unparsed response JSON under the bundle key
                // and parses it itself.
                Bundle bundle = new Bundle();
                bundle.AddKey("facebook_pages_bundle_key", response);
                ScreenController.Instance.ShowPopupOnMapOver("FacebookChoosePagePopup", bundle);
            }
            else
            {
                RefreshPageAccessToken(facebookPageListResponse, pageCallback);
            }
        }
        else
        {
            if (showPopup)
            {
                ScreenController.Instance.toast.ShowToast(ScriptLocalization.social_building_popup_facebook_pages_not_exists_tx, SFErrorType.warning);
            }
        }
    }

    /// <summary>
    /// Compares every page id with the stored page id. On a match, it saves that page's token and
    /// calls pageCallback with the token first and the id second. For example, with stored id "123"
    /// and pages "9" and "123", the second page's token is saved. With no match, nothing is saved
    /// or called.
    /// </summary>
    public void RefreshPageAccessToken(FacebookPageListResponse rawResultData, Action<string, string> pageCallback)
    {
        string facebookPageId = PlayerPrefsHelper.GetFacebookPageId();
        for (int i = 0; i < rawResultData.data.Count; i++)
        {
            if (rawResultData.data[i].id.Equals(facebookPageId))
            {
                string facebookPageAccessToken = rawResultData.data[i].access_token;
                PlayerPrefsHelper.SaveFacebookPageAccessToken(facebookPageAccessToken);
                if (pageCallback != null)
                {
                    pageCallback(facebookPageAccessToken, facebookPageId);
                }
            }
        }
    }

    void ShowMessage(string message)
    {
        Debug.Log(message);
        ScreenController.Instance.toast.ShowToast(message, SFErrorType.warning);
    }

    /// <summary>
    /// Asks the Graph me endpoint for id, name and email with the user token. Errors are only
    /// logged.
    /// </summary>
    public void GetFacebookUserData()
    {
        AccessToken fbToken = AccessToken.CurrentAccessToken;

        string meUrl = "https://graph.facebook.com/me?fields=id,name,email&access_token=" + fbToken.TokenString;
        ObservableWWW.Get(meUrl).Subscribe(
                x => {
                    UserDataResponse(x);
                },
                ex =>
                {
                    Debug.Log(ex);
                }
        );
    }

    public void UserDataResponse(string response)
    {
        Debug.Log("facebook response: " + response);
        FacebookUserDataResponse facebookUserDataResponse = JsonConvert.DeserializeObject<FacebookUserDataResponse>(response);

        SocialController.Instance.OnFacebookUserDataResponse(facebookUserDataResponse);
    }

    /// <summary>
    /// Posts to the logged-in user's own feed with the user token. The request is a POST with a
    /// one-byte body, and every parameter travels in the query string.
    /// </summary>
    public void FacebookShare(string link)
    {
        Debug.Log("FacebookShare");

        AccessToken facebookPageToken = AccessToken.CurrentAccessToken;
        string fbUserId = facebookPageToken.UserId;
        string fbToken = facebookPageToken.TokenString;

        string url = "https://graph.facebook.com/" + fbUserId + "/feed?link=";
        // The base URL is escaped, then the link is encoded separately as a query value.
        url = Uri.EscapeUriString(url) + Uri.EscapeDataString(link) + "&access_token=" + fbToken;
        
        ObservableWWW.Post(url, new byte[1]).Subscribe(
            x => {
                MapEvents.Instance.OnSocialLinkPosted(SocialNetworkType.facebook);
            },
            ex => OnShareError(ex)
        );
    }

    /// <summary>
    /// Same as FacebookShare, but the page id and page token come from PlayerPrefsHelper, where
    /// RefreshPageAccessToken put them. Success is reported as facebook_page_park.
    /// </summary>
    public void FacebookPageParkShare(string link)
    {
        Debug.Log("FacebookSharePark");

        string url = "https://graph.facebook.com/" + PlayerPrefsHelper.GetFacebookPageId() + "/feed?link=";
        url = Uri.EscapeUriString(url) + Uri.EscapeDataString(link) + "&access_token=" + PlayerPrefsHelper.GetFacebookPageAccessToken();

        ObservableWWW.Post(url, new byte[1]).Subscribe(
            x =>
            {
                MapEvents.Instance.OnSocialLinkPosted(SocialNetworkType.facebook_page_park);
            },
            ex => OnShareError(ex)
        );
    }

    public void GetImageFromFacebook(FacebookDelegate<IGraphResult> callback = null)
    {
        if (FB.IsLoggedIn)
        {
            // The loader is shown here but not hidden. A given callback has to hide it.
            FB.API("me/picture?type=square&height=160&width=160", HttpMethod.GET, callback ?? new FacebookDelegate<IGraphResult>(r => ScreenController.Instance.HideLoader()));
            ScreenController.Instance.ShowLoader();
        }
        else
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.profile_fbphoto_popup_if_not_connected, SFErrorType.warning);
        }
    }

    /// <summary>
    /// A token-validation failure clears the stored page id, logs out, shows a removed-permissions
    /// toast and closes the current popup, so the page must be chosen again. Other errors show the
    /// exception message and refresh the user token.
    /// </summary>
    void OnShareError(Exception ex)
    {
        ScreenController.Instance.HideLoader();

        string errorMessage = ((WWWErrorException)ex).Text;

        if (errorMessage.Contains(FACEBOOK_VALIDATING_TOKEN))
        {
            PlayerPrefsHelper.SaveFacebookPageId(string.Empty);
            FB.LogOut();
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.facebook_removed_permissions_err_message, SFErrorType.warning);
            ScreenController.Instance.HideCurrentPopup(true);
        }
        else
        {
            ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning);
            RefreshAccessToken();
        }

        Debug.Log("facebook share exception: " + ex);
    }

    /// <summary>
    /// String values are boxed to object because FB.LogAppEvent takes an object dictionary. No
    /// value-to-sum is sent.
    /// </summary>
    public void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
        if (isInited)
        {
            Dictionary<string, object> dict = parameters.ToDictionary(pair => pair.Key, pair => (object)pair.Value);

            FB.LogAppEvent(eventName, valueToSum: null, parameters: dict);
        }
    }
}
