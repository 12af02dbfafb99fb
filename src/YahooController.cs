using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UniRx;
using UnityEngine;

/// <summary>
/// Yahoo address book access over OAuth 2.0: sign-in in WebViewPopup, code exchange and refresh,
/// then the contacts list, which goes to SocialController.OnYahooContactsLoaded. The token reply
/// is kept in PlayerPrefs (YAHOO_ACCESS_TOKEN) with its expiration date.
/// </summary>
public class YahooController : MonoBehaviour
{
	private const string CLIENT_ID = "YOUR_YAHOO_CLIENT_ID";
	private const string CLIENT_SECRET = "YOUR_YAHOO_CLIENT_SECRET";
	private const string CONTENT_TYPE = "application/x-www-form-urlencoded";
	private const string YAHOO_AUTH_URL = "https://api.login.yahoo.com/oauth2/request_auth";
	private const string YAHOO_TOKEN_URL = "https://api.login.yahoo.com/oauth2/get_token";
	private const string YAHOO_CONTACTS_URL = "https://social.yahooapis.com/v1/user/{0}/contacts?format=json&count=max";

	/// <summary>
	/// One address book entry; a field the entry lacks stays null.
	/// </summary>
	public class YahooContact
	{
		public string givenName;
		public string middleName;
		public string familyName;
		public string phone;
		public string email;
	}

	private string RedirectUrl
	{
		get { return WebViewPopup.REDIRECT_ULR + "/"; }
	}

	private void OnEnable()
	{
		SocialController.Instance.OnYahooAuthorizedAction += OnYahooAuthorized;
	}

	private void OnDisable()
	{
		SocialController.Instance.OnYahooAuthorizedAction -= OnYahooAuthorized;
	}

	/// <summary>
	/// Opens Yahoo's sign-in page; WebViewPopup hands the redirect with the code back through
	/// SocialController.OnYahooAuthorized.
	/// </summary>
	public void LoginYahoo()
	{
		string url = YAHOO_AUTH_URL + "?client_id=" + CLIENT_ID + "&response_type=code&redirect_uri=" + UrlHelper.Encode(RedirectUrl);
		Bundle bundle = new Bundle();
		bundle.AddKey("web_url_bundle_key", url);
		bundle.AddKey("web_social_medial_type_bundle_key", SocialNetworkType.yahoo);
		ScreenController.Instance.ShowPopupOnMapOver("WebViewPopup", bundle);
	}

	public void LogoutYahoo()
	{
		PlayerPrefsHelper.SaveNetworkToken(PlayerPrefsHelper.YAHOO_ACCESS_TOKEN, string.Empty);
	}

	/// <summary>
	/// The redirect looks like ".../?code=CODE[&...]".
	/// </summary>
	private void OnYahooAuthorized(string redirectUrl)
	{
		string code = redirectUrl.Substring(redirectUrl.IndexOf("code=") + "code=".Length);
		if (code.Contains("&"))
		{
			code = code.Substring(0, code.IndexOf('&'));
		}

		WWWForm form = new WWWForm();
		form.AddField("client_id", CLIENT_ID);
		form.AddField("client_secret", CLIENT_SECRET);
		form.AddField("redirect_uri", RedirectUrl);
		form.AddField("code", code);
		form.AddField("grant_type", "authorization_code");
		RequestToken(form);
	}

	/// <summary>
	/// Gets a new access token with the stored refresh token; without one, or if Yahoo refuses it,
	/// the player signs in again.
	/// </summary>
	public void RefreshToken()
	{
		string token = PlayerPrefsHelper.GetNetworkToken(PlayerPrefsHelper.YAHOO_ACCESS_TOKEN);
		string refreshToken = string.IsNullOrEmpty(token) ? null : JsonConvert.DeserializeObject<YahooExchangeResponse>(token).refresh_token;
		if (string.IsNullOrEmpty(refreshToken))
		{
			ScreenController.Instance.HideLoader();
			LogoutYahoo();
			LoginYahoo();
			return;
		}

		WWWForm form = new WWWForm();
		form.AddField("client_id", CLIENT_ID);
		form.AddField("client_secret", CLIENT_SECRET);
		form.AddField("redirect_uri", RedirectUrl);
		form.AddField("refresh_token", refreshToken);
		form.AddField("grant_type", "refresh_token");
		RequestToken(form);
	}

	private void RequestToken(WWWForm form)
	{
		var headers = new Dictionary<string, string>();
		headers.Add("Content-Type", CONTENT_TYPE);
		ObservableWWW.Post(YAHOO_TOKEN_URL, form, headers)
			.Subscribe(x =>
			{
				YahooExchangeResponse exchangeResponse = JsonConvert.DeserializeObject<YahooExchangeResponse>(x);
				exchangeResponse.expiration_date = DateTime.Now.AddSeconds(exchangeResponse.expires_in);
				PlayerPrefsHelper.SaveNetworkToken(PlayerPrefsHelper.YAHOO_ACCESS_TOKEN, JsonConvert.SerializeObject(exchangeResponse));
				GetYahooContacts(exchangeResponse);
			}, ex =>
			{
				Debug.Log(ex);
				ScreenController.Instance.HideLoader();
				LogoutYahoo();
			});
	}

	public void GetYahooContacts(YahooExchangeResponse exchangeResponse)
	{
		string url = string.Format(YAHOO_CONTACTS_URL, exchangeResponse.guid);
		ObservableWWW.Get(url, URLHelper.GetGmailYahooAuthorizationHeaders(exchangeResponse.access_token))
			.Subscribe(x =>
			{
				SocialController.Instance.OnYahooContactsLoaded(ParseContacts(x));
			}, ex =>
			{
				Debug.Log(ex);
				ScreenController.Instance.HideLoader();
			});
	}

	/// <summary>
	/// Reads {"contacts":{"contact":[{"fields":[{"type":"name","value":{"givenName":..}},
	/// {"type":"email","value":..},{"type":"phone","value":..}]}]}}; only the first email and
	/// phone of an entry are kept.
	/// </summary>
	private List<YahooContact> ParseContacts(string response)
	{
		var contacts = new List<YahooContact>();
		JToken contactList = JObject.Parse(response).SelectToken("contacts.contact");
		if (contactList == null)
		{
			return contacts;
		}

		foreach (JToken entry in contactList)
		{
			var contact = new YahooContact();
			JToken fields = entry["fields"];
			if (fields != null)
			{
				foreach (JToken field in fields)
				{
					string type = (string)field["type"];
					JToken value = field["value"];
					if (type == "name" && value != null && value.Type == JTokenType.Object)
					{
						contact.givenName = (string)value["givenName"];
						contact.middleName = (string)value["middleName"];
						contact.familyName = (string)value["familyName"];
					}
					else if (type == "email" && contact.email == null)
					{
						contact.email = (string)value;
					}
					else if (type == "phone" && contact.phone == null)
					{
						contact.phone = (string)value;
					}
				}
			}
			contacts.Add(contact);
		}
		return contacts;
	}
}
