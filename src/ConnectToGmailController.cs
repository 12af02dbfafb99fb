/*
 * Connects the user's Gmail contacts to the newsletter. A Connect or Update click gets a Google
 * access token in one of three ways: a stored token that has not expired, a refresh, or a fresh
 * sign-in. The contacts feed is then fetched with that token, and each named entry becomes a
 * contact. The resulting list is posted to the server. When the save event comes back, today's
 * date is stored, Gmail is marked connected in PlayerPrefs, and the panel switches to its
 * connected look. The connected flag and last-update text live in PlayerPrefsHelper.
 * ConnectToPanel reads the same flag and is told of changes through NewsletterSmsEvents.
 */
using Newtonsoft.Json;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ConnectToGmailController : MonoBehaviour 
{
	[Header("Update panel")]
	[SerializeField] private Text _lastUpdateText;
	[SerializeField] private Button _updateContactsButton;

	[Header("Status panel")]
	[SerializeField] private GameObject _connectedStatus;
	[SerializeField] private GameObject _disconnectedStatus;

	private Button _button;
	private UserData _userData;
	/// <summary>
	/// Set by the update button and forwarded to OnLoadContactsFromServer so listeners can show the
	/// "contacts updated" popup. Only SetDisconnectedState clears it, so it stays true for later
	/// connects until the user disconnects.
	/// </summary>
	private bool _isUpdateClicked;

	private void OnEnable()
	{
		RestEvents.Instance.saveContactsOnServerAction += OnSavedContactsOnServer;
		// Tokens from refresh or sign-in arrive through this event and go to the same fetch method
		// as a still-valid stored token. While the component is disabled, those tokens never reach
		// the contacts request.
		SocialController.Instance.googleAuthTokenAction += OnContactsFromNetworkLoaded;
	}

	private void OnDisable()
	{
		RestEvents.Instance.saveContactsOnServerAction -= OnSavedContactsOnServer;
		SocialController.Instance.googleAuthTokenAction -= OnContactsFromNetworkLoaded;
	}

	private void Start()
	{
		// The initial look comes only from the stored flag; no token is checked here.
		if (IsGmailConnected())
		{
			SetConnectedState();
		}
		else
		{
			SetDisconnectedState();
		}
	}

	private bool IsGmailConnected()
	{
		return PlayerPrefsHelper.IsConnectedNetwork("network_gmail");
	}

	private void SetConnectedState()
	{
		_lastUpdateText.text = PlayerPrefsHelper.GetLastUpdateForNetwork(PlayerPrefsHelper.CONNECT_GMAIL_LAST_UPDATE);
		_updateContactsButton.interactable = true;

		_connectedStatus.SetActive(true);
		_disconnectedStatus.SetActive(false);
	}

	private void SetDisconnectedState()
	{
		_lastUpdateText.text = PlayerPrefsHelper.GetLastUpdateForNetwork(PlayerPrefsHelper.CONNECT_GMAIL_LAST_UPDATE);
		_updateContactsButton.interactable = false;
		_connectedStatus.SetActive(false);
		_disconnectedStatus.SetActive(true);
		_isUpdateClicked = false;
	}

	public void OnConnectClick()
	{		
		ScreenController.Instance.ShowLoader();
		
		// The stored value is a serialized GoogleExchangeResponse in JSON. An empty or missing
		// value means there is no session and leads to sign-in.
		var token = PlayerPrefsHelper.GetNetworkToken(PlayerPrefsHelper.GOOGLE_ACCESS_TOKEN);

        if (!string.IsNullOrEmpty(token))
        {
            var googleExchangeResponse = JsonConvert.DeserializeObject<GoogleExchangeResponse>(token);
            // CompareTo below zero means the current local time is earlier than expiration_date,
            // so the token is still used; a time equal to the expiration counts as expired.
            if (DateTime.Now.CompareTo(googleExchangeResponse.expiration_date) < 0)
            {
                OnContactsFromNetworkLoaded(googleExchangeResponse);
            }
            else
            {
                // Access token expire, send refresh token to get new access token
                SocialController.Instance.googleCotroller.RefreshTokenFromServer();
            }
        }
        else
        {
            SocialController.Instance.googleCotroller.SignInServerAuth();
        }
    }
    
    public void OnDisconnectClick()
	{
		SocialController.Instance.googleCotroller.SignOutServer();
		// Signs out first, then stores the disconnected flag and notifies listeners, then resets
		// the panel.
		UpdateCurrentConnectState(false);
		SetDisconnectedState();
	}

	public void OnUpdateContactsClick()
	{
		_isUpdateClicked = true;
		OnConnectClick();
	}

	private void OnContactsFromNetworkLoaded(GoogleExchangeResponse googleExchangeResponse)
	{
		// The access token is turned into request headers by URLHelper. On error the message is
		// printed and the loader is hidden, and the connection state is left as it was.
		ObservableWWW.Get(URLHelper.GET_GMAIL_CONTACTS, URLHelper.GetGmailYahooAuthorizationHeaders(googleExchangeResponse.access_token))
					 .Subscribe(xs =>
					 {
						 var json = xs;
						 var contactGmail = JsonConvert.DeserializeObject<ContactGmailResponse>(json);
						 var contactList = new System.Collections.Generic.List<GetContactsResponse.Contact>();

						 // A feed without entries still posts an empty list, which goes through
						 // the same save path.
						 if (contactGmail.feed.entry != null)
						 {
							 foreach (var entry in contactGmail.feed.entry)
							 {
								 var contact = new GetContactsResponse.Contact();

                                 // Entries without a name are dropped entirely, even when they
                                 // have a phone or an email.
                                 if ( entry.title == null || string.IsNullOrEmpty(entry.title.name)){
                                     continue;
                                 }
                                
								 contact.fullName = entry.title.name;

								 if (entry.phoneNumber != null && entry.phoneNumber.Count > 0)
								 {
                                    // Only the first number is kept; the "tel:" prefix and dashes
                                    // are removed, so "tel:12-34" becomes "1234", while other
                                    // characters stay.
                                    contact.phoneNumber = string.IsNullOrEmpty(entry.phoneNumber[0].telephone) ? string.Empty : entry.phoneNumber[0].telephone.Replace("tel:", string.Empty).Replace("-",string.Empty);
								 }

								 if (entry.email != null && entry.email.Count > 0)
								 {
									 contact.email = entry.email[0].address;
									 contact.email = string.IsNullOrEmpty(entry.email[0].address) ? string.Empty : entry.email[0].address;
									 
									 // emailPhoneData is the text the list rows show; for Gmail it
									 // holds the email only, or an empty string when there is
									 // none.
									 contact.emailPhoneData = string.IsNullOrEmpty(entry.email[0].address) ? string.Empty : entry.email[0].address;
                                 }

								 contactList.Add(contact);
							 }
						 }

						 // The loader is not hidden on this path; completion comes back through
						 // saveContactsOnServerAction.
						 RestController.Instance.SaveContactsOnServerRequest(NewsletterSmsConstants.GmailContactsID, contactList);
					 },
						ex => {
							print("+++ Error "+ ex.Message);
							ScreenController.Instance.HideLoader();
						});
    }

	private void OnSavedContactsOnServer(BaseResponse response)
	{
		// Ignores the response and the contacts ID, so it reacts to any save reported while
		// enabled. The date is stored before SetConnectedState reads it back.
		SetCurrentDateAsLastUpdate();
		UpdateCurrentConnectState(true);
		NewsletterSmsEvents.OnLoadContactsFromServer(_isUpdateClicked);
		SetConnectedState();
	}

	private void SetCurrentDateAsLastUpdate()
	{
		var today = DateTime.Now;
		// The quoted slashes stay literal under any culture and the time is dropped: the seventh
		// of March gives "03/07/" followed by the four-digit year.
		var dateText = today.Date.ToString("MM'/'dd'/'yyyy");

		PlayerPrefsHelper.SetLastUpdateForNetwork(PlayerPrefsHelper.CONNECT_GMAIL_LAST_UPDATE, dateText);
	}

	private void UpdateCurrentConnectState(bool isConnected)
	{
		PlayerPrefsHelper.SetConnectNetworkState("network_gmail", isConnected);
		NewsletterSmsEvents.OnUpdateGmailConnectState();
	}
}
