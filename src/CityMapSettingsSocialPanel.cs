/*
 * Shows and changes whether the user's account is linked to Facebook, Google and Twitter on the
 * settings screen. Init reads the three ids from the user info reply, and SetupConnectionUI paints
 * each button green with the "connected" label or red with the "disconnected" label. Clicking a
 * linked network sends an update request that sets that network's id to an empty string. Clicking
 * an unlinked one starts the SDK login; its success callback posts the token to the server login
 * URL, and ConnectSocialToServer then sends the update request with the id and the server's access
 * token. Either update comes back through OnSocialConnected, which flips the flag chosen by
 * currentType and repaints.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;

public class CityMapSettingsSocialPanel : MonoBehaviour
{
	[SerializeField] Button facebookConnectedBtn;
	[SerializeField] Button googleConnectedBtn;
	[SerializeField] Button twitterConnectedBtn;

	[SerializeField] Text facebookConnectedText;
	[SerializeField] Text googleConnectedText;
	[SerializeField] Text twitterConnectedText;
	
	[SerializeField] Sprite greenDefaultSprute;
	[SerializeField] Sprite greenPressedSprite;
	[SerializeField] Sprite redDefaultSprute;
	[SerializeField] Sprite redPressedSprite;

	string connectedStr;
	string disconnectedStr;

	/// <summary>
	/// These flags mirror the server's link state. Init sets them, and after that only
	/// OnSocialConnected changes them, by inverting one per update reply.
	/// </summary>
	bool isFacebookConnected = false;
	bool isGoogleConnected = false;
	bool isTwitterConnected = false;


	/// <summary>
	/// Set by the last click handler and read by OnSocialConnected, because the update reply does
	/// not say which network it belongs to. A second click before the first reply arrives redirects
	/// that reply to the new network.
	/// </summary>
	SocialNetworkType currentType;


	/// <summary>
	/// These subscriptions are paired with the removals in OnDisable, so a hidden panel gets no
	/// callbacks and re-enabling it does not attach the handlers twice.
	/// </summary>
	private void OnEnable()
	{		
		RestEvents.Instance.updateSocialLoginAction += OnSocialConnected;

		SocialController.Instance.googleAuthTokenAction += OnGoogleLoginSuccess;
		SocialController.Instance.googleLoginErrAction += OnGoogleErrorLogin;
		SocialController.Instance.goolgeUserDataAction += OnGoogleUserDataResponse;

		SocialController.Instance.facebookAuthTokenAction += OnFacebookLoginSuccess;
		SocialController.Instance.facebookLoginErrAction += OnFacebookLoginFail;

		SocialController.Instance.twitterAuthTokenAction += OnTwitterConnected;
		SocialController.Instance.twitterLoginErrAction += OnTwitterConnectionError;

	}


	private void OnDisable()
	{
		RestEvents.Instance.updateSocialLoginAction -=  OnSocialConnected;


		SocialController.Instance.googleAuthTokenAction -= OnGoogleLoginSuccess;
		SocialController.Instance.googleLoginErrAction -= OnGoogleErrorLogin;
		SocialController.Instance.goolgeUserDataAction -= OnGoogleUserDataResponse;
		
		SocialController.Instance.facebookAuthTokenAction -= OnFacebookLoginSuccess;
		SocialController.Instance.facebookLoginErrAction -= OnFacebookLoginFail;
		
		SocialController.Instance.twitterAuthTokenAction -= OnTwitterConnected;
		SocialController.Instance.twitterLoginErrAction -= OnTwitterConnectionError;
	}

	public void Init(UserGetInfoResponse userGetInfoResponse)
	{
		// Only null counts as not linked; any other value, including an empty string, counts as
		// linked.
		isFacebookConnected = userGetInfoResponse.data.user.facebook_id != null;
		isGoogleConnected = userGetInfoResponse.data.user.google_id != null;
		isTwitterConnected = userGetInfoResponse.data.user.twitter_id != null;

		SetupConnectionUI();
	}

	private void SetupConnectionUI()
	{
		SetupSocConnectionUI(facebookConnectedBtn, facebookConnectedText, isFacebookConnected);
		SetupSocConnectionUI(googleConnectedBtn, googleConnectedText, isGoogleConnected);
		SetupSocConnectionUI(twitterConnectedBtn, twitterConnectedText, isTwitterConnected);
	}

	void SetupSocConnectionUI(Button socButton, Text socText, bool isConnected)
	{
		// A fresh SpriteState is built on every call, so only pressedSprite is set and the other
		// transition sprites keep their default values.
		SpriteState spriteState = new SpriteState();

		if(isConnected)
		{
			// The button must have an Image component on its own GameObject, because its sprite is
			// set directly.
			socButton.gameObject.GetComponent<Image>().sprite = greenDefaultSprute;
			spriteState.pressedSprite = greenPressedSprite;
			socText.text = I2.Loc.ScriptLocalization.btn_settings_social_connected;
		}  
		else
		{			
			socButton.gameObject.GetComponent<Image>().sprite = redDefaultSprute;
			spriteState.pressedSprite = redPressedSprite;
			socText.text = I2.Loc.ScriptLocalization.btn_settings_social_disconnected;

		}
		
		socButton.spriteState = spriteState;
	}


	public void OnFacebookConnectedClick()
	{
		currentType = SocialNetworkType.facebook;

		// Unlink path: the request carries only an empty facebook_id. The flag is not changed
		// here; it flips when the reply reaches OnSocialConnected.
		if(isFacebookConnected)
		{
			UpdateSocaialLoginRequest request = new UpdateSocaialLoginRequest();
			request.facebook_id = string.Empty;
			RestController.Instance.UpdateToSocialNetworksRequest(request);
		}
		else
		{
			// Link path: the result arrives later through OnFacebookLoginSuccess or
			// OnFacebookLoginFail.
			SocialController.Instance.facebookCotroller.LoginFacebook();
		}
	}

	public void OnGoogleConnectedClick()
	{
		currentType = SocialNetworkType.google;

		if(isGoogleConnected)
		{
			UpdateSocaialLoginRequest request = new UpdateSocaialLoginRequest();
			request.google_id = string.Empty;
			RestController.Instance.UpdateToSocialNetworksRequest(request);
		}
		else
		{		
			SocialController.Instance.googleCotroller.SignInServerAuth();
		}
	}

	public void OnTwitterConnectedClick()
	{
		currentType = SocialNetworkType.twitter;

		if(isTwitterConnected)
		{
			UpdateSocaialLoginRequest request = new UpdateSocaialLoginRequest();
			request.twitter_id = string.Empty;
			RestController.Instance.UpdateToSocialNetworksRequest(request);
		}
		else
		{		
			SocialController.Instance.twitterController.InitTwitter(true);
		}
	}


	public void OnGoogleLoginSuccess(GoogleExchangeResponse response)
	{
		Debug.Log("OnGoogleLoginSuccess");
		ScreenController.Instance.ShowLoader();
		
		// The gmail connect state is stored before the server confirms the link. OnSocialConnected
		// clears it when Google is unlinked.
		PlayerPrefsHelper.SetConnectNetworkState("network_gmail", true);

		// Posts the Google access token and id to the login endpoint and passes the raw reply
		// string on. A request error is reported as a warning with the exception message.
		UniRx.ObservableWWW.Post(URLHelper.GetLoginGoogleURL(), URLHelper.GetLoginGoogleBody(response.access_token, response.google_id)).Subscribe( x=> 
		                                                                                                  {
			ConnectSocialToServer(x, response.google_id, SocialNetworkType.google);
			
		}, ex => { RestController.Instance.responseHandler.BaseResponseError(ex.Message, SFErrorType.warning); });
	}

	/// <summary>
	/// All three login-error handlers show the same "disconnected" toast for 2 seconds and leave
	/// the flags unchanged.
	/// </summary>
	public void OnGoogleErrorLogin(string error)
	{
		ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.btn_settings_social_disconnected, SFErrorType.warning, 2f);
	}

	public void OnGoogleUserDataResponse(GoogleUserData userData)
	{

	}

	/// <summary>
	/// Same flow as Google: show the loader, post the token and user id to the login URL, then hand
	/// the reply to ConnectSocialToServer.
	/// </summary>
	public void OnFacebookLoginSuccess(string accessToken, string userId)
	{
		ScreenController.Instance.ShowLoader();
		Debug.Log("OnFacebookLoginSuccess: ");
		Debug.Log("userId: " + userId);
		
		UniRx.ObservableWWW.Post(URLHelper.GetLoginFacebookURL(), URLHelper.GetLoginFacebookBody(accessToken , userId)).Subscribe( x=> 
        {
			ConnectSocialToServer(x, userId, SocialNetworkType.facebook);			
			
		}, ex => { 
			RestController.Instance.responseHandler.BaseResponseError(ex.Message, SFErrorType.warning); 
		});
	}

	public void OnFacebookLoginFail(string error)
	{
		ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.btn_settings_social_disconnected, SFErrorType.warning, 2f);
	}


	public void OnTwitterConnected(string oauth_token, string oauth_token_secret, string userId)
	{
		ScreenController.Instance.ShowLoader();
		Debug.Log("OnTwitterConnected");
		Debug.Log("userId: " + userId);

		// Twitter sends both the oauth token and its secret together with the user id.
		UniRx.ObservableWWW.Post(URLHelper.GetLoginTwitterURL(), URLHelper.GetLoginTwiiterBody(oauth_token,oauth_token_secret,userId)).Subscribe( x=> 
		                                                                                                  {
			
			ConnectSocialToServer(x, userId, SocialNetworkType.twitter);
			
		}, ex => { RestController.Instance.responseHandler.BaseResponseError(ex.Message, SFErrorType.warning); });
	}

	public void OnTwitterConnectionError(string error)
	{
		ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.btn_settings_social_disconnected, SFErrorType.warning, 2f);
	}


	/// <summary>
	/// Second step of linking. It parses the login reply and, on an OK status, sends an update
	/// request that fills only the given network's id and its verified access token, taken from the
	/// reply's user data. The update reply then comes back through OnSocialConnected. A non-OK
	/// reply goes to the shared error handler.
	/// </summary>
	public void ConnectSocialToServer(string response, string userId, SocialNetworkType networkType)
	{
		ScreenController.Instance.HideLoader();
		
		Debug.Log("ConnectSocialToServer");
		
		LoginResponse loginResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponse>(response);
		
		if(loginResponse.IsStatusOk())
		{
			UpdateSocaialLoginRequest request = new UpdateSocaialLoginRequest();
			
			// Here the network comes from the caller's argument, not from currentType.
			switch(networkType)
			{
			case SocialNetworkType.facebook :		
				request.facebook_id = userId;
				request.facebook_id_sn_verified_access_token = loginResponse.data.user.access_token;
				RestController.Instance.UpdateToSocialNetworksRequest(request);			
				break;
				
			case SocialNetworkType.twitter :	
				request.twitter_id = userId;			
				request.twitter_id_sn_verified_access_token = loginResponse.data.user.access_token;
				RestController.Instance.UpdateToSocialNetworksRequest(request);			
				break;
				
			case SocialNetworkType.google :
				request.google_id = userId;
				request.google_id_sn_verified_access_token = loginResponse.data.user.access_token;
				RestController.Instance.UpdateToSocialNetworksRequest(request);			
				break;
				
			default:
				break;
			}
		}
		else
		{
			RestController.Instance.responseHandler.BaseResponseError(loginResponse);
		}
		
	}

	/// <summary>
	/// Handles the reply to both link and unlink requests. The status is only logged; the flag for
	/// currentType is inverted on every call. Example: if isGoogleConnected was true, this signs
	/// out of Google server auth, clears the gmail state, shows the toast and sets the flag to
	/// false, so the Google button turns red.
	/// </summary>
	public void OnSocialConnected(BaseResponse response)
	{
		Debug.Log("OnSocialConnected: " + response.status);

		switch(currentType)
		{
		case SocialNetworkType.facebook :	
			if(isFacebookConnected)
			{
				// Facebook SDK logout happens only when the network was linked before this reply.
				Facebook.Unity.FB.LogOut();
				ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.btn_settings_social_disconnected, SFErrorType.warning, 2f);
			}
			isFacebookConnected = !isFacebookConnected;
			break;
			
		case SocialNetworkType.twitter :	
			if(isTwitterConnected)
			{
				PlayerPrefsHelper.SetConnectNetworkState("network_twitter", false);
				ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.btn_settings_social_disconnected, SFErrorType.warning, 2f);
			}
			isTwitterConnected = !isTwitterConnected;
			break;
		
		case SocialNetworkType.google :	
			if(isGoogleConnected)
			{			
				SocialController.Instance.googleCotroller.SignOutServer();				
				PlayerPrefsHelper.SetConnectNetworkState("network_gmail", false);
				ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.btn_settings_social_disconnected, SFErrorType.warning, 2f);
			}
			isGoogleConnected = !isGoogleConnected;
			break;
		
		default:
			break;
		}

		// Repaints all three buttons, not only the one that changed.
		SetupConnectionUI();
	}

}
