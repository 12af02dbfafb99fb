/*
 * Drives Facebook, Twitter and Google sign-in for either registration or login. A button starts
 * the provider SDK flow; SocialController then delivers the provider token through actions
 * subscribed in OnEnable, and the widget posts it to the server. Each server reply is parsed into
 * the shared loginResponse field and branched on loginType: in LOGIN an account with an email goes
 * on to OnServerSocialLoginResponse, which stores the token and email and opens MapScreen. In
 * REGISTRATION an account without an email gets a temporary token saved and a request for the
 * provider's profile data, and an account with an email is refused with a toast. InitLoginType
 * should be called before the provider reply arrives.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Newtonsoft.Json;
using UniRx;
using UnityEngine.SceneManagement;

public class SocialMediaWidget : MonoBehaviour {

	/// <summary>
	/// Overwritten by every provider response and read later by GetFriendsResponseAction.
	/// </summary>
	private LoginResponse loginResponse;
	private string facebookUserId;

	public enum LoginType {
		REGISTRATION =0,
		LOGIN = 1
	}

	/// <summary>
	/// Defaults to REGISTRATION, the enum's zero value, until InitLoginType is called.
	/// </summary>
	private LoginType loginType;

	public void InitLoginType(LoginType loginType) {
		this.loginType = loginType;
	}

	private void OnEnable() {
		SocialController.Instance.facebookAuthTokenAction += OnFacebookLoginSuccess;
		SocialController.Instance.twitterAuthTokenAction += LoginToServerWithTwitter;
		SocialController.Instance.googleAuthTokenAction += LoginToServerWithGoogle;
	}

	private void OnDisable() {
		SocialController.Instance.facebookAuthTokenAction -= OnFacebookLoginSuccess;
		SocialController.Instance.twitterAuthTokenAction -= LoginToServerWithTwitter;
		SocialController.Instance.googleAuthTokenAction -= LoginToServerWithGoogle;
	}

	public void OnGoogleClick() {
		SocialController.Instance.googleCotroller.SignInServerAuth();
	}

	public void OnTwitterClick() {
		// Twitter shows the loader at click time; Facebook and Google show it only once the token
		// reaches LoginToServerWith methods.
		ScreenController.Instance.ShowLoader();
		SocialController.Instance.twitterController.InitTwitter(false);
	}

	public void OnFacebookClick() {
		SocialController.Instance.facebookCotroller.LoginFacebook();
	}

	public void OnGoogleLoginSuccess() {
	}

	public void OnFacebookLoginSuccess(string accessToken, string userId) {
		this.facebookUserId = userId;
		LoginToServerWithFacebook(accessToken, userId);
	}


	public void OnTwitterLoginSuccess() {
	}

	public void LoginToServerWithFacebook(string accessToken, string profileId) {
		ScreenController.Instance.ShowLoader();
		Debug.Log("LoginToServerWithFacebook facebook access_token received");
		Debug.Log("app token present: " + !string.IsNullOrEmpty(PlayerPrefsHelper.GetToken()));
		Debug.Log("profileId: " + profileId);
		// The redirect id is saved before it is cleared for registration, so it is stored in both
		// modes.
		PlayerPrefsHelper.SaveFacebookRedirectId(profileId);
		// In registration the profile id is sent as null, so the body carries only the access
		// token.
		if (loginType == LoginType.REGISTRATION) {
			profileId = null;
		}

		// A successful POST hands the raw body to LoginToServerFacebookResponse; a transport error
		// goes to the shared error handler as a warning.
		ObservableWWW.Post(URLHelper.GetLoginFacebookURL(),
			URLHelper.GetLoginFacebookBody(accessToken, profileId))
		             .Subscribe(x => {
				LoginToServerFacebookResponse(x);
			},
			ex => {
				RestController.Instance.responseHandler.BaseResponseError(ex.Message, SFErrorType.warning);
			});
	}
	
	/// <summary>
	/// Unlike Twitter and Google, a Facebook LOGIN whose account has no email opens
	/// RegistrationStepsScreen instead of showing a toast.
	/// </summary>
	public void LoginToServerFacebookResponse(string response) {
		ScreenController.Instance.HideLoader();
		Debug.Log("LoginToServerFacebookResponse: " + response);
		loginResponse = JsonConvert.DeserializeObject<LoginResponse>(response);
		if (loginResponse.IsStatusOk()) {
			if (this.loginType == LoginType.LOGIN) {
				if (string.IsNullOrEmpty(loginResponse.data.user.email)) {
					ScreenController.Instance.ShowScreen("RegistrationStepsScreen");
				}
				else {
					ScreenController.Instance.ShowLoader();
					OnServerSocialLoginResponse(loginResponse);
				}
			} else if (loginType == LoginType.REGISTRATION) {
				if (string.IsNullOrEmpty(loginResponse.data.user.email)) {
					// The temporary token is stored before profile data is requested.
					SaveTemproraryToken(loginResponse);
					SocialController.Instance.facebookCotroller.GetFacebookUserData();
				}
				else {
					ScreenController
					 .Instance
					 .toast
					 .ShowToast(I2.Loc.ScriptLocalization.register_have_account_social_err_txt, 
					            SFErrorType.error, 
					            2);
				}
			}
		}
		else {
			RestController.Instance.responseHandler.BaseResponseError(loginResponse);
		}
	}

	public LoginResponse GetLoginResponse() {
		return this.loginResponse;
	}

	/// <summary>
	/// Acts only in LOGIN mode and uses the loginResponse field, the last reply of the server's
	/// social login.
	/// </summary>
	public void GetFriendsResponseAction(GetNOFFreindsOrFollowersResponse response) {
		if (loginType == LoginType.LOGIN) {
			ScreenController.Instance.HideLoader();
			// Reuses the stored reply, so a provider response must have set loginResponse before
			// this runs.
			OnServerSocialLoginResponse(this.loginResponse);
		}
	}
	

	public void LoginToServerWithTwitter(string oauth_token, string oauth_token_secret, string userId) {
		ScreenController.Instance.ShowLoader();
		Debug.Log("oauth_token received");
		Debug.Log("oauth_token_secret received");
		string twitterUserId = userId;

		if (loginType == LoginType.REGISTRATION) {
			// Only the local copy is cleared, so userId keeps the value received from the
			// provider.
			twitterUserId = null;
		}

		ObservableWWW.Post(URLHelper.GetLoginTwitterURL(),
			URLHelper.GetLoginTwiiterBody(oauth_token, oauth_token_secret, twitterUserId))
		             .Subscribe(x => {
				LoginToServerTwitterResponse(x);
			},
			ex => {
				RestController.Instance.responseHandler.BaseResponseError(ex.Message, SFErrorType.warning);
			});
	}

	public void LoginToServerTwitterResponse(string response) {

		ScreenController.Instance.HideLoader();
		Debug.Log("LoginToServerTwitterResponse: " + response);
		loginResponse = JsonConvert.DeserializeObject<LoginResponse>(response);
		if (loginResponse.IsStatusOk()) {
			if (this.loginType == LoginType.LOGIN) {
				if (string.IsNullOrEmpty(loginResponse.data.user.email)) {
					//email for this account is empty, need to sign up
					string string_registration_need_sign_up = I2.Loc.ScriptLocalization.login_social_havenot_acc_err_txt;
					ScreenController.Instance.toast.ShowToast(string_registration_need_sign_up,
					                                          SFErrorType.error,
					                                          2);
				}
				else {
					ScreenController.Instance.ShowLoader();
					OnServerSocialLoginResponse(loginResponse);
				}
			} else if (loginType == LoginType.REGISTRATION) {
				if (string.IsNullOrEmpty(loginResponse.data.user.email)) {
					SaveTemproraryToken(loginResponse);
					// The Twitter profile request uses the OAuth token kept in PlayerPrefsHelper,
					// not the token passed into LoginToServerWithTwitter.
					SocialController.Instance.twitterController.GetUserInfo(PlayerPrefsHelper.GetTwitterOauthToken());
				}
				else {
					ScreenController
					 .Instance
					 .toast
					 .ShowToast(I2.Loc.ScriptLocalization.register_have_account_social_err_txt, 
					            SFErrorType.error, 
					            2);
				}
			}
		}
		else {
			RestController.Instance.responseHandler.BaseResponseError(loginResponse);
		}
	}

	public void LoginToServerWithGoogle(GoogleExchangeResponse data) {
		ScreenController.Instance.ShowLoader();
		// The Google id serves as the redirect id in LOGIN; REGISTRATION sends null.
		string googleRedirectId = data.google_id;
		if (loginType == LoginType.REGISTRATION) {
			googleRedirectId = null;
		}
		ObservableWWW.Post(URLHelper.GetLoginGoogleURL(),
		                   URLHelper.GetLoginGoogleBody(data.access_token, googleRedirectId))
		             .Subscribe(x => {
				LoginToServerGoogleResponse(x);
			},
			ex => {
				RestController.Instance.responseHandler.BaseResponseError(ex.Message, SFErrorType.warning);
			});
	}

	public void LoginToServerGoogleResponse(string response) {
		ScreenController.Instance.HideLoader();
		Debug.Log("LoginToServerGoogleResponse: " + response);
		loginResponse = JsonConvert.DeserializeObject<LoginResponse>(response);
		if (loginResponse.IsStatusOk()) {
			if (loginType == LoginType.LOGIN) {
				if (string.IsNullOrEmpty(loginResponse.data.user.email)) {
					//email for this account is empty, need to sign up
					ScreenController
					 .Instance
					 .toast
					 .ShowToast(I2.Loc.ScriptLocalization.login_social_havenot_acc_err_txt, 
					            SFErrorType.error, 
					            2);
				}
				else {
					ScreenController.Instance.ShowLoader();
					OnServerSocialLoginResponse(loginResponse);
				}
			} else if (loginType == LoginType.REGISTRATION) {
				if (string.IsNullOrEmpty(loginResponse.data.user.email)) { 
					// Google profile data is read from the controller first, then the temporary
					// token is saved, then the data is passed to
					// SocialController.OnGoogleUserData.
					GoogleUserData googleUserData = SocialController.Instance.googleCotroller.GetGoogleUserData();
					SaveTemproraryToken(loginResponse);
					SocialController.Instance.OnGoogleUserData(googleUserData);
				}
				else {
					//User already have an account
					ScreenController
					 .Instance
					 .toast
					 .ShowToast(I2.Loc.ScriptLocalization.register_have_account_social_err_txt, 
					            SFErrorType.warning, 
					            2);
				}
			}
		}
		else {
			RestController.Instance.responseHandler.BaseResponseError(loginResponse);
		}
	}

	/// <summary>
	/// Writes only when the server returned a non-empty token, so an empty token leaves any earlier
	/// stored value in place.
	/// </summary>
	private void SaveTemproraryToken(LoginResponse loginResponse) {
		if (!string.IsNullOrEmpty(loginResponse.data.user.access_token)) {
			Debug.Log("temporaryToken saved");
			PlayerPrefsHelper.SaveTemporaryToken(loginResponse.data.user.access_token);
		}
	}

	/// <summary>
	/// Checks the status again, since GetFriendsResponseAction can pass a stored reply. On success
	/// it stores the permanent token through SaveToken when one is present, always stores the
	/// email, and opens MapScreen; on failure it shows the server's error_description as a warning
	/// toast.
	/// </summary>
	public void OnServerSocialLoginResponse(LoginResponse loginResponse) {
		ScreenController.Instance.HideLoader();
		if (loginResponse.IsStatusOk()) {
			if (!string.IsNullOrEmpty(loginResponse.data.user.access_token)) {
				Debug.Log("temporaryToken saved");
				PlayerPrefsHelper.SaveToken(loginResponse.data.user.access_token);
			}
			PlayerPrefsHelper.SaveEmail(loginResponse.data.user.email);
			ScreenController.Instance.ShowScreen("MapScreen");
		}
		else {
			string errMessage = loginResponse.error_description;
			Debug.Log("errMessage: " + errMessage);
			ScreenController
			 .Instance
			 .toast
			 .ShowToast(errMessage, SFErrorType.warning, 2);
		}
	}
}
