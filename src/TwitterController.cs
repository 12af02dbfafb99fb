/*
 * Runs a three-legged OAuth 1.0a sign-in with Twitter and signs later API calls with HMAC-SHA1.
 * InitTwitter requests a temporary token and opens its authenticate URL in a WebViewPopup. When
 * SocialController reports the redirect, OnTwitterUrlRedirected trades the verifier for an access
 * token, which ParseUserDataTwitter stores in PlayerPrefs and passes to SocialController. The
 * static request_token holds the token secret used in the signing key, so each step must set it
 * before signing: empty for the first request, the temporary secret for the access request, and
 * the access secret afterwards for GetUserInfo. TwitterShare signs with the secret passed to it
 * instead.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;

public class TwitterController : MonoBehaviour {

	private static string request_token_twitter = string.Empty;
	public static string TwitterOauthVerifierKey = "oauth_verifier=";
	/// <summary>
	/// Static, so the token secret is shared by every TwitterController instance and carries over
	/// between the steps of the flow.
	/// </summary>
	private static string request_token = string.Empty;
	public static string TwitterOauthCallback = "https://auth.app.example/__/auth/handler";
	private string requestStringTwitter = "https://api.twitter.com/oauth/request_token";
	private string accessStringTwitter = "https://api.twitter.com/oauth/access_token";
	/// <summary>
	/// GenerateOauthUrlTwitter places the temporary token between this string and
	/// permReadOauthTwitter.
	/// </summary>
	private string requestStringOauthTiwtter = "https://api.twitter.com/oauth/authenticate?oauth_token=";
	private string permReadOauthTwitter = "&perms=read";
	/// <summary>
	/// Temporary token secret from the request-token response, kept until OnTwitterUrlRedirected
	/// copies it into request_token.
	/// </summary>
	private string oauth_token_secret = string.Empty;

	void OnEnable(){}

	/// <summary>
	/// Detaches the redirect handler so a disabled controller stops receiving redirects.
	/// </summary>
	void OnDisable()
	{
		if (SocialController.Instance.TwitterVerifierUrlAction != null) {
			SocialController.Instance.TwitterVerifierUrlAction -= OnTwitterUrlRedirected;
		}
	}

	public void InitTwitter(bool isOnMap) 
	{
		// Subscribes only when the delegate is empty, so calling InitTwitter again does not attach
		// a second copy of the handler.
		if (SocialController.Instance.TwitterVerifierUrlAction == null) {
			SocialController.Instance.TwitterVerifierUrlAction += OnTwitterUrlRedirected;
		}
		// The request-token call has no token secret yet, so the signing key becomes the consumer
		// secret followed by a bare '&'.
		request_token = string.Empty;
		System.Random random = new System.Random();
		// Next(999999) gives a nonce from 0 to 999998.
		string lcNonce = random.Next(999999).ToString();
		string lctimeStamp = DateFormatHelper.GetTimestamp();
		// OAuth 1.0 signs parameters sorted by name, and they are appended here already in that
		// order. A parameter added out of order would break the signature.
		string parameters = "oauth_callback=" + UrlHelper.Encode(TwitterOauthCallback); 
		parameters += "&oauth_consumer_key=" + "YOUR_TWITTER_CONSUMER_KEY";
		parameters += "&oauth_nonce=" + lcNonce;
		parameters += "&oauth_signature_method=HMAC-SHA1";
		parameters += "&oauth_timestamp=" + lctimeStamp;
		parameters += "&oauth_version=1.0";
		Debug.Log("parameters: " + parameters);
		string lcSignature = generateSignatureTwitter("GET", requestStringTwitter, parameters);
		// generateSignatureTwitter has already percent-encoded the signature, so it can be
		// appended to the query string as is.
		string url = requestStringTwitter + "?" + parameters + "&oauth_signature=" + lcSignature;
		Debug.Log("url: " + url);

		ObservableWWW.Get(url, URLHelper.GetDefaultHeaders())
			.Subscribe(x =>{
				HandleTwitterResult(x, isOnMap);
			},ex => {
				RestController.Instance.responseHandler.BaseResponseError((WWWErrorException)ex);
			});
	}

	void HandleTwitterResult(string result, bool isOnMap) {
		// Only a response confirming the callback opens the web view. Any other body just hides
		// the loader and shows no error.
		if (result.Contains("oauth_callback_confirmed=true")) {
			string urlOauth = GenerateOauthUrlTwitter(result);
			Debug.Log("urlOauth: " + urlOauth);
			Bundle bundle = new Bundle();
			bundle.AddKey("web_url_bundle_key", urlOauth);
			bundle.AddKey("web_social_medial_type_bundle_key", SocialNetworkType.twitter);
			if (isOnMap) {
				ScreenController.Instance.ShowPopupOnMapOver("WebViewPopup", bundle);
			} else {
				ScreenController.Instance.ShowPopup("WebViewPopup", bundle);
			}
		}
		ScreenController.Instance.HideLoader();
	}

	/// <summary>
	/// Builds the base string METHOD&amp;enc(endpoint)&amp;enc(params), hashes it with HMAC-SHA1
	/// under the key consumer secret&amp;request_token, then Base64-encodes and percent-encodes the
	/// result. The parameters string must hold each value encoded once, because it is encoded again
	/// as a whole here.
	/// </summary>
	static string generateSignatureTwitter(string httpMethod , string ApiEndpoint, string parameters)
	{
		string lcApiEndPoint = UrlHelper.Encode(ApiEndpoint);
		string lcParameters = UrlHelper.Encode(parameters);
		string sigBaseString = httpMethod +"&"+ lcApiEndPoint+ "&";
		parameters = UrlHelper.Encode(parameters);
		sigBaseString += parameters;
		System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
		string compositeKey ="YOUR_TWITTER_CONSUMER_SECRET"+"&"+ request_token;
		byte[] keyBytes = encoding.GetBytes(compositeKey);
		byte[] sigBaseString1 = encoding.GetBytes(sigBaseString);
		System.Security.Cryptography.HMACSHA1 hmacsha1 = new System.Security.Cryptography.HMACSHA1(keyBytes);
		byte[] HashedSignature = hmacsha1.ComputeHash(sigBaseString1);
		string signature = System.Convert.ToBase64String(HashedSignature);
		signature = UrlHelper.Encode(signature);
		return signature;
	}

	string GenerateOauthUrlTwitter(string result)
	{
		// Splits the form-encoded body on '&'. The 'oauth_token=' test does not match
		// 'oauth_token_secret=', because an underscore rather than '=' follows the token name
		// there, so each key lands in its own branch.
		string [] list = result.Split ('&');
		string oauth_token = string.Empty;
		foreach (string l in list) {
			if (l.Contains("oauth_token=")) {
				oauth_token = l.Replace ("oauth_token=", string.Empty);
			} else if (l.Contains("oauth_token_secret=")) {
				oauth_token_secret = l.Replace ("oauth_token_secret=", string.Empty);
			}
		}
		// With a body of oauth_token=abc&oauth_token_secret=xyz&oauth_callback_confirmed=true, the
		// URL ends in oauth_token=abc&perms=read and xyz is kept in oauth_token_secret.
		return requestStringOauthTiwtter + oauth_token + permReadOauthTwitter;
	}

	public void OnTwitterUrlRedirected(string url){
		Debug.Log ("url: " + url);
		string urlSegment = url.Replace ("https://auth.app.example/__/auth/handler/?", string.Empty);
		// After the callback prefix is removed, splitting on both '&' and '?' still separates the
		// pairs if a '?' remains. For example, oauth_token=abc&oauth_verifier=def yields abc and
		// def.
		string[] list = urlSegment.Split (new char []{'&', '?'});
		string oauth_token = string.Empty;
		string oauth_verifier = string.Empty;
		foreach (string l in list) {
			if (l.Contains("oauth_token=")) {
				oauth_token = l.Replace ("oauth_token=", string.Empty);
			} else if (l.Contains("oauth_verifier=")) {
				oauth_verifier = l.Replace ("oauth_verifier=", string.Empty);
			}
		}
		System.Random random = new System.Random();
		string lcNonce = random.Next(999999).ToString();
		string lctimeStamp = DateFormatHelper.GetTimestamp();
		string parameters = "oauth_consumer_key=" + "YOUR_TWITTER_CONSUMER_KEY";
		parameters += "&oauth_nonce=" + lcNonce;
		parameters += "&oauth_signature_method=HMAC-SHA1";
		parameters += "&oauth_timestamp=" + lctimeStamp;
		parameters += "&oauth_token=" + oauth_token;
		parameters += "&oauth_verifier=" + oauth_verifier;
		parameters += "&oauth_version=1.0";
		// The access-token request is signed with the temporary secret saved by
		// GenerateOauthUrlTwitter, so this must follow a HandleTwitterResult on the same
		// controller.
		request_token = oauth_token_secret;
		string lcSignature = generateSignatureTwitter("GET", accessStringTwitter, parameters);
		string urlAccess = accessStringTwitter + "?" + parameters + "&oauth_signature=" + lcSignature;
		Debug.Log("urlAccess: " + urlAccess);

		// Errors here are only logged; SocialController is not notified.
		ObservableWWW.Get(urlAccess)
			.Subscribe(x =>{
				ContinueParseTweet(x);
			},ex => {
				Debug.Log (ex);
			});
	}

	void ContinueParseTweet(string result) {
		ParseUserDataTwitter (result);
	}

	void ParseUserDataTwitter(string result)
	{
		string[] list = result.Split('&');
		string oauth_token = string.Empty;
		string oauth_token_secret = string.Empty;
		string username = string.Empty;
		string userId = string.Empty;
		foreach (string l in list)
		{
			// continue stops a matched token pair from also being tested against the username and
			// user_id keys.
			if (l.Contains("oauth_token="))
			{
				oauth_token = l.Replace("oauth_token=", string.Empty);
				continue;
			}

			if (l.Contains("oauth_token_secret="))
			{
				oauth_token_secret = l.Replace("oauth_token_secret=", string.Empty);
				continue;
			}

			if (l.Contains ("username=")) {
				username = l.Replace ("username=", string.Empty);
			}
			else if (l.Contains ("user_id=")) {
				userId = l.Replace ("user_id=", string.Empty);
			}
		}

		// From here on, signatures made by generateSignatureTwitter, such as the one in
		// GetUserInfo, use the access token secret.
		request_token = oauth_token_secret;

		PlayerPrefsHelper.SaveTwitterOauthToken (oauth_token);
		PlayerPrefsHelper.SaveTwitterOauthSecretToken (oauth_token_secret);
		PlayerPrefsHelper.SaveExpirationTokenTime (SocialNetworkType.twitter, DateFormatHelper.GetCurrentTimeInSeconds(), 172800); //48 hours

		SocialController.Instance.OnTwitterAuthResponse(oauth_token, oauth_token_secret, userId);
	}

	/// <summary>
	/// Must run after ParseUserDataTwitter has set request_token, because the signing key comes
	/// from that field and only the token itself is passed in.
	/// </summary>
	public void GetUserInfo(string oauth_token)
	{
		System.Random random = new System.Random();
		string lcNonce = random.Next(999999).ToString();
		string lctimeStamp = DateFormatHelper.GetTimestamp();
		string api = "https://api.twitter.com/1.1/account/verify_credentials.json";
		string parameters = "oauth_consumer_key=" + "YOUR_TWITTER_CONSUMER_KEY";
		parameters += "&oauth_nonce=" + lcNonce;
		parameters += "&oauth_signature_method=HMAC-SHA1";
		parameters += "&oauth_timestamp=" + lctimeStamp;
		parameters += "&oauth_token=" + oauth_token;
		string lcSignature = generateSignatureTwitter("GET", api, parameters);
		string url = api + "?" + parameters + "&oauth_signature=" + lcSignature;
		Debug.Log("url3: " + url);

		ObservableWWW.Get(url)
			.Subscribe(x =>{
				ParseUserInfo(x);
			}, ex => {
				RestController.Instance.responseHandler.BaseResponseError(ex.Message, SFErrorType.warning);
			});
	}

	void ParseUserInfo(string response) {
		Debug.Log ("response: " + response);
		// Json.NET fills only the fields that TwitterUserDetailResponse declares and ignores other
		// JSON members by default.
		TwitterUserDetailResponse detail = JsonConvert.DeserializeObject<TwitterUserDetailResponse> (response);
		SocialController.Instance.OnTwitterUserDetailResponse (detail);
	}

	/// <summary>
	/// Builds the Authorization header by hand instead of through generateSignatureTwitter. It
	/// signs with POST as the method and uses the given token secret instead of request_token.
	/// </summary>
	public void TwitterShare(string message, string oauth_token, string oauth_token_secret)
	{
		Debug.Log ("oauth_token: " + oauth_token);
		string resource_url = "https://api.twitter.com/1.1/statuses/update.json";
		string oauth_consumer_key = "YOUR_TWITTER_CONSUMER_KEY";
		string oauth_version = "1.0";
		string oauth_signing_key = "YOUR_TWITTER_CONSUMER_SECRET";
		string oauth_signature_method = "HMAC-SHA1";

		// The nonce is the Base64 of the current tick count, so two calls in the same tick would
		// share it.
		string oauth_nonce = System.Convert.ToBase64String(new System.Text.ASCIIEncoding().GetBytes(DateTime.Now.Ticks.ToString()));
		// The timestamp is whole seconds since the Unix epoch in UTC.
		System.TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		string oauth_time_stamp = System.Convert.ToInt64(timeSpan.TotalSeconds).ToString();
		// status sorts after oauth_version, so it comes last. The message is escaped here, and the
		// whole base string is escaped again when it is hashed.
		string base_format = "oauth_consumer_key={0}&oauth_nonce={1}&oauth_signature_method={2}"+"&oauth_timestamp={3}&oauth_token={4}&oauth_version={5}&status={6}";
		string base_string = string.Format(base_format, oauth_consumer_key, oauth_nonce,oauth_signature_method, oauth_time_stamp, oauth_token, oauth_version, Uri.EscapeDataString(message));
		 
		string oauth_signature = null;
		using (System.Security.Cryptography.HMACSHA1 hasher = new System.Security.Cryptography.HMACSHA1(System.Text.Encoding.ASCII.GetBytes(Uri.EscapeDataString(oauth_signing_key) + "&" + Uri.EscapeDataString(oauth_token_secret))))
		{
			oauth_signature = System.Convert.ToBase64String(
				hasher.ComputeHash(System.Text.Encoding.ASCII.GetBytes("POST&" + Uri.EscapeDataString(resource_url) + "&" + Uri.EscapeDataString(base_string))));
		}

		string authorization_header_format = "OAuth oauth_consumer_key=\"{0}\", oauth_nonce=\"{1}\", oauth_signature=\"{2}\", oauth_signature_method=\"{3}\", oauth_timestamp=\"{4}\", oauth_token=\"{5}\", oauth_version=\"{6}\"";
		// The raw Base64 signature can contain '+', '/' and '=', so it is escaped as it goes into
		// the header.
		string authorization_header = string.Format(authorization_header_format, Uri.EscapeDataString(oauth_consumer_key),Uri.EscapeDataString(oauth_nonce), Uri.EscapeDataString(oauth_signature),Uri.EscapeDataString(oauth_signature_method),Uri.EscapeDataString(oauth_time_stamp),Uri.EscapeDataString(oauth_token),Uri.EscapeDataString(oauth_version));

		// The body sends the same escaped status that was signed; any other encoding of the
		// message would no longer match the signature.
		byte[] postBytes = System.Text.Encoding.ASCII.GetBytes("status=" + Uri.EscapeDataString(message));
		var parameters = new Dictionary<string,string>(); 
		parameters.Add("Authorization", authorization_header);
		parameters.Add("ContentType", "application/x-www-form-urlencoded");

		ObservableWWW.Post(resource_url, postBytes, parameters)
			.Subscribe (x => {
				// Success is reported to MapEvents rather than to SocialController.
				MapEvents.Instance.OnSocialLinkPosted(SocialNetworkType.twitter);
			}, ex => {
				Debug.Log(ex);
			});
	}
}
