/*
 * Acts as a scene-wide hub for social-login results. Controllers such as LCGoogleController and
 * TwitterController call its On... methods, and each method invokes the matching public delegate,
 * so screens can react without referencing the controllers. Each forwarder checks its delegate for
 * null first, so a result that arrives with no subscriber is dropped silently. The delegates are
 * public fields, so subscribers can combine with += or replace with =.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class SocialController : MonoBehaviour {

	public FacebookController facebookCotroller;
	public LCGoogleController googleCotroller;
	public TwitterController twitterController;
	public YahooController yahooController;

	/// <summary>
	/// Receives results from every LCGoogleController sign-in path, whether the tokens came from
	/// the bridge or from the token endpoint.
	/// </summary>
	public Action<GoogleExchangeResponse> googleAuthTokenAction;
	public Action<string> googleLoginErrAction;
	public Action<GoogleUserData> goolgeUserDataAction;

	public Action<string, string> facebookAuthTokenAction;
	public Action<string> facebookLoginErrAction;
	public Action<FacebookUserDataResponse> facebookUserDataAction;

	public Action<string, string, string> twitterAuthTokenAction;
	public Action<string> twitterLoginErrAction;
	/// <summary>
	/// TwitterController subscribes OnTwitterUrlRedirected here in InitTwitter and removes it in
	/// OnDisable. Whatever reports the redirected URL must call OnTwitterVerifierUrlRedirected for
	/// the Twitter flow to continue.
	/// </summary>
	public Action<string> TwitterVerifierUrlAction;
	public Action<TwitterUserDetailResponse> twitterUserDetailAction;

	public Action<string> OnYahooAuthorizedAction;
	public Action<List<YahooController.YahooContact>> OnYahooContactsLoadedAction;

	public Action<string> VKShareUrlAction;
	public Action<string> LinkedInShareUrlAction;

	private static SocialController _instance;
	public static SocialController Instance {
		get { return _instance; }
	}

	/// <summary>
	/// Instance stays null until Awake runs. If several objects carry this component, the last one
	/// to wake becomes Instance.
	/// </summary>
	void Awake() {
		_instance = this;
	}

	public void OnGoogleAuthToken(GoogleExchangeResponse resp)
	{
		if (googleAuthTokenAction != null) {
			googleAuthTokenAction.Invoke(resp);
		}
	}

	public void OnGoogleUserData(GoogleUserData resp)
	{
		if (goolgeUserDataAction != null) {
			goolgeUserDataAction.Invoke(resp);
		}
	}

	public void OnFacebookAuthTokenResponse(string accessToken, string userId)
	{
		if (facebookAuthTokenAction != null) {
			facebookAuthTokenAction.Invoke (accessToken, userId);
		}
	}

	public void OnFacebookUserDataResponse(FacebookUserDataResponse response) {
		if (facebookUserDataAction != null) {
			facebookUserDataAction.Invoke (response);
		}
	}

	public void OnTwitterAuthResponse(string oauth_token, string oauth_token_secret, string userId)
	{
		if (twitterAuthTokenAction != null) {
			twitterAuthTokenAction.Invoke (oauth_token, oauth_token_secret, userId);
		}
	}

	public void OnTwitterVerifierUrlRedirected(string url)
	{
		if (TwitterVerifierUrlAction != null) {
			TwitterVerifierUrlAction.Invoke (url);
		}
	}

	public void OnTwitterUserDetailResponse(TwitterUserDetailResponse userDetail) {
		if (twitterUserDetailAction != null) {
			twitterUserDetailAction.Invoke (userDetail);
		}
	}

	public void OnYahooAuthorized(string url)
	{
		if (OnYahooAuthorizedAction != null) {
			OnYahooAuthorizedAction.Invoke (url);
		}
	}

	public void OnYahooContactsLoaded(List<YahooController.YahooContact> contacts)
	{
		if (OnYahooContactsLoadedAction != null) {
			OnYahooContactsLoadedAction.Invoke (contacts);
		}
	}

	public void OnVkShare(string url) {
		if (VKShareUrlAction != null) {
			VKShareUrlAction.Invoke(url);
		}
	}

	public void OnLinkedInShare(string url) {
		if (LinkedInShareUrlAction != null) {
			LinkedInShareUrlAction.Invoke(url);
		}
	}
}
