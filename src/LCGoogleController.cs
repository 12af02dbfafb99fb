/*
 * Signs the user in to Google through LCGoogleLoginBridge and hands the resulting tokens to
 * SocialController.Instance.OnGoogleAuthToken, which forwards them to whoever has subscribed. The
 * entry points differ in how they get tokens. SignInNormal and SignInServerAuthForRegistrationFlow
 * read tokens straight from the bridge, while SignInServerAuth exchanges the server auth code at
 * Google's token endpoint. Exchanged and refreshed tokens are stored as JSON in PlayerPrefs under
 * GOOGLE_ACCESS_TOKEN, and RefreshTokenFromServer reads that entry back for its refresh_token.
 * Failure paths sign out, which blanks that entry, and the refresh path then retries a full
 * server-auth sign-in after one second.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using UniRx;

public class LCGoogleController : MonoBehaviour {

	/// <summary>
	/// Sent as redirect_uri in both the code exchange and the refresh request.
	/// </summary>
	private const string REDIRECT_URL = "http://api.app.example/users/google_auth_cb";
	private const string CONTENT_TYPE = "application/x-www-form-urlencoded";
	private const string GOOGLE_API_OAUTH_URL = "https://www.googleapis.com/oauth2/v4/token";
	/// <summary>
	/// Passed to LoginUser in a one-item list by both server-auth sign-ins; it never appears in the
	/// token requests themselves.
	/// </summary>
	private const string GOOGLE_API_CONTACTS_REQUEST = "https://www.google.com/m8/feeds/";

	void Start() {
		ManualInit ();
	}

	public void ManualInit()
	{
		LCGoogleLoginBridge.InitWithClientID ("YOUR_GOOGLE_CLIENT_ID");
	}

	public void SignInNormal()
	{
		// Runs when the bridge reports the outcome. On success it passes the bridge's access token
		// and user id on with no server exchange and no PlayerPrefs write. On cancel or failure it
		// only shows a two-second warning toast.
		Action<bool> loginCompleteAction = (loggedIn) =>
		{
			if (loggedIn)
			{

				GoogleExchangeResponse resp = new GoogleExchangeResponse();
				Debug.Log("Google Login Success> " + LCGoogleLoginBridge.GSIUserName());
				Debug.Log("GSIUserID> " + LCGoogleLoginBridge.GSIUserID());
				Debug.Log("GSIEmail> " + LCGoogleLoginBridge.GSIEmail());
				resp.access_token = LCGoogleLoginBridge.GSIAccessToken();
				resp.google_id = LCGoogleLoginBridge.GSIUserID();
				SocialController.Instance.OnGoogleAuthToken(resp);
			}
			else
			{
				ScreenController.Instance.toast.ShowToast(ScriptLocalization.google_login_cancaled_message, SFErrorType.warning, 2f);
			}
		};
		LCGoogleLoginBridge.LoginUser (loginCompleteAction, false, false, false, null);
	}

	public void SignInServerAuth()
	{
		Action<bool> loginCompleteAction = (loggedIn) =>
		{
			if (loggedIn)
			{
				Debug.Log("1Google Login Success> " + LCGoogleLoginBridge.GSIUserName());
				Debug.Log("1GSIUserID> " + LCGoogleLoginBridge.GSIUserID());
			}

			// A successful login without a server auth code counts as a failure here, because the
			// exchange needs the code. The user is signed out and the loader hidden instead.
			if (loggedIn && !(string.IsNullOrEmpty(LCGoogleLoginBridge.GSIServerAuthCode())))
			{
				Debug.Log("Google Login Success> " + LCGoogleLoginBridge.GSIUserName());
				Debug.Log("GSIUserID> " + LCGoogleLoginBridge.GSIUserID());
				ExchangeCodeForToken ();
			}
			else
			{
				SignOutServer();
				ScreenController.Instance.HideLoader();
			}
		};
		LCGoogleLoginBridge.LoginUser (loginCompleteAction, false, true, false, new List<string> () {GOOGLE_API_CONTACTS_REQUEST});
	}

	public void SignInServerAuthForRegistrationFlow()
	{
		Action<bool> loginCompleteAction = (loggedIn) =>
		{
			if (loggedIn)
			{
				Debug.Log("Google Login Success> " + LCGoogleLoginBridge.GSIUserName());
				Debug.Log("GSIUserID> " + LCGoogleLoginBridge.GSIUserID());
				GoogleExchangeResponse resp = new GoogleExchangeResponse();
				resp.access_token = LCGoogleLoginBridge.GSIAccessToken();
				// Unlike SignInNormal, this path also copies the refresh token, but nothing is
				// written to PlayerPrefs here.
				resp.refresh_token = LCGoogleLoginBridge.GSIRefreshToken();
				resp.google_id = LCGoogleLoginBridge.GSIUserID();
				SocialController.Instance.OnGoogleAuthToken(resp);
			}
			else
			{
				SignOutServer();
				ScreenController.Instance.HideLoader();
			}
		};
		LCGoogleLoginBridge.LoginUser (loginCompleteAction, false, true, false, new List<string> () {GOOGLE_API_CONTACTS_REQUEST});
	}

	/// <summary>
	/// Waits one second, then starts a fresh server-auth sign-in. RefreshTokenFromServer's failure
	/// paths start it as a coroutine.
	/// </summary>
	IEnumerator SignInXSeconds()
	{
		yield return new WaitForSeconds(1);
		SignInServerAuth ();
	}

	public void SignOutServer()
	{
		LCGoogleLoginBridge.LogoutUser();
		// An empty string is what RefreshTokenFromServer treats as having no stored token.
		PlayerPrefsHelper.SaveNetworkToken(PlayerPrefsHelper.GOOGLE_ACCESS_TOKEN, string.Empty);
	}

	void ExchangeCodeForToken() {
		WWWForm form = new WWWForm();
		// The code is read from the bridge at call time, so this must follow a login that produced
		// a code, which SignInServerAuth checks before calling.
		form.AddField ("code", LCGoogleLoginBridge.GSIServerAuthCode());
		form.AddField ("client_id", "YOUR_GOOGLE_CLIENT_ID");
		form.AddField ("client_secret", "YOUR_GOOGLE_CLIENT_SECRET");
		form.AddField ("redirect_uri", REDIRECT_URL);
		form.AddField ("grant_type", "authorization_code");
		var parameters = new Dictionary<string,string> ();
		parameters.Add ("Content-Type", CONTENT_TYPE);
		// Success hands the raw JSON body to ExchangeGoogleTokenFromServer. On error the loader is
		// hidden and the exception logged, with no sign-out or retry.
		ObservableWWW.Post (GOOGLE_API_OAUTH_URL, form, parameters)
			.Subscribe (x => {
				ExchangeGoogleTokenFromServer(x);
			}, ex => {
				ScreenController.Instance.HideLoader();
				Debug.Log(ex);
			});
	}

	void ExchangeGoogleTokenFromServer(string response) {
		GoogleExchangeResponse exchangeResponse = JsonConvert.DeserializeObject<GoogleExchangeResponse>(response);
		// expires_in is a number of seconds from now, turned into a local-clock time: a value of
		// 3600 received at 10:00 gives 11:00.
		exchangeResponse.expiration_date = DateTime.Now.AddSeconds(exchangeResponse.expires_in);
		string jsonString = JsonConvert.SerializeObject(exchangeResponse);
		PlayerPrefsHelper.SaveNetworkToken(PlayerPrefsHelper.GOOGLE_ACCESS_TOKEN, jsonString);
		// google_id is set after the JSON is saved. Listeners get the bridge's user id, while the
		// stored copy keeps whatever the response carried.
		exchangeResponse.google_id = LCGoogleLoginBridge.GSIUserID ();
		SocialController.Instance.OnGoogleAuthToken(exchangeResponse);
	}

	public void RefreshTokenFromServer()
	{
		WWWForm form = new WWWForm();
		string googleToken = PlayerPrefsHelper.GetNetworkToken(PlayerPrefsHelper.GOOGLE_ACCESS_TOKEN);
		// A missing or empty entry, including the empty string SignOutServer writes, gives a null
		// token and so a null refresh token.
		GoogleExchangeResponse storedToken = string.IsNullOrEmpty(googleToken) ? null : JsonConvert.DeserializeObject<GoogleExchangeResponse>(googleToken);
		string refreshToken = storedToken == null ? null : storedToken.refresh_token;
		// Without a refresh token no request is made. The user is signed out and a full
		// server-auth sign-in starts one second later.
		if (string.IsNullOrEmpty (refreshToken)) {
			SignOutServer();
			StartCoroutine(SignInXSeconds());
			return;
		}
		form.AddField ("refresh_token", refreshToken);
		form.AddField ("client_id", "YOUR_GOOGLE_CLIENT_ID");
		form.AddField ("client_secret", "YOUR_GOOGLE_CLIENT_SECRET");
		form.AddField ("redirect_uri", REDIRECT_URL);
		form.AddField ("grant_type", "refresh_token");
		var parameters = new Dictionary<string,string> ();
		parameters.Add ("Content-Type", CONTENT_TYPE);
		// A successful refresh reuses ExchangeGoogleTokenFromServer, so the refreshed response
		// replaces the stored JSON and gets a new expiration_date.
		ObservableWWW.Post (GOOGLE_API_OAUTH_URL, form, parameters)
			.Subscribe (x => {
				ExchangeGoogleTokenFromServer(x);
			}, ex => {
				// Any refresh failure falls back to the same sign-out and delayed re-sign-in as a
				// missing refresh token, and also hides the loader.
				SignOutServer();
				StartCoroutine(SignInXSeconds());
				ScreenController.Instance.HideLoader();
			});
	}

	/// <summary>
	/// Reads id, name and email from the bridge's current session. It does not call
	/// SocialController.OnGoogleUserData itself.
	/// </summary>
	public GoogleUserData GetGoogleUserData()
	{
		GoogleUserData userData = new GoogleUserData ();
		userData.id = LCGoogleLoginBridge.GSIUserID();
		userData.user_name = LCGoogleLoginBridge.GSIUserName();
		userData.email = LCGoogleLoginBridge.GSIEmail();

		Debug.Log ("userData.id " + userData.id);
		Debug.Log ("userData.user_name " + userData.user_name);
		Debug.Log ("userData.email " + userData.email);
		return userData;
	}
}
