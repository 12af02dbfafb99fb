/*
 * Connects Yahoo contacts to the newsletter. A Connect or Update click uses the stored Yahoo token
 * if it has not expired, refreshes it if it has, or starts a login when none is stored. The
 * contact list arrives through the SocialController event and is mapped into contacts. It is then
 * posted to the server. The save event stores today's date, marks Yahoo connected in PlayerPrefs
 * and refreshes the panel. The flag and date are shared through PlayerPrefsHelper, and
 * ConnectToPanel learns of changes through NewsletterSmsEvents.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConnectToYahooController : MonoBehaviour
{
    [Header("Update panel")] [SerializeField]
    private Text _lastUpdateText;

    [SerializeField] private Button _updateContactsButton;

    [Header("Status panel")] [SerializeField]
    private GameObject _connectedStatus;

    [SerializeField] private GameObject _disconnectedStatus;

    private Button _button;
    private UserData _userData;
    /// <summary>
    /// Set by the update button and forwarded with the save event; only SetDisconnectedState clears
    /// it.
    /// </summary>
    private bool _isUpdateClicked;

    private void OnEnable()
    {
        RestEvents.Instance.saveContactsOnServerAction += OnSavedContactsOnServer;
        // No result from the yahooController calls is used in OnConnectClick; contacts reach this
        // component only through this event while it is enabled.
        SocialController.Instance.OnYahooContactsLoadedAction += OnContactsFromNetworkLoaded;
    }

    private void OnDisable()
    {
        SocialController.Instance.OnYahooContactsLoadedAction -= OnContactsFromNetworkLoaded;
        RestEvents.Instance.saveContactsOnServerAction -= OnSavedContactsOnServer;
    }

    private void Start()
    {
        if (IsYahooConnected())
        {
            SetConnectedState();
        }
        else
        {
            SetDisconnectedState();
        }
    }

    private bool IsYahooConnected()
    {
        return PlayerPrefsHelper.IsConnectedNetwork("network_yahoo");
    }

    private void SetConnectedState()
    {
        _lastUpdateText.text = PlayerPrefsHelper.GetLastUpdateForNetwork(PlayerPrefsHelper.CONNECT_YAHOO_LAST_UPDATE);
        _updateContactsButton.interactable = true;

        _connectedStatus.SetActive(true);
        _disconnectedStatus.SetActive(false);
    }

    private void SetDisconnectedState()
    {
        _lastUpdateText.text = PlayerPrefsHelper.GetLastUpdateForNetwork(PlayerPrefsHelper.CONNECT_YAHOO_LAST_UPDATE);
        _updateContactsButton.interactable = false;
        _connectedStatus.SetActive(false);
        _disconnectedStatus.SetActive(true);
        _isUpdateClicked = false;
    }

    public void OnConnectClick()
    {
        // Here the loader is shown only when a token is stored; the login path starts without it.
        var token = PlayerPrefsHelper.GetNetworkToken(PlayerPrefsHelper.YAHOO_ACCESS_TOKEN);
        if (!string.IsNullOrEmpty(token))
        {
            ScreenController.Instance.ShowLoader();
            var yahooExchangeResponse = JsonConvert.DeserializeObject<YahooExchangeResponse>(token);
            // CompareTo below zero means the current local time is before expiration_date; a time
            // equal to the expiration counts as expired and triggers a refresh.
            if (DateTime.Now.CompareTo(yahooExchangeResponse.expiration_date) < 0)
            {
                SocialController.Instance.yahooController.GetYahooContacts(yahooExchangeResponse);
            }
            else
            {
                // Access token expire, send refresh token to get new access token
                SocialController.Instance.yahooController.RefreshToken();
            }
        }
        else
        {
            SocialController.Instance.yahooController.LoginYahoo();
        }
    }

    public void OnDisconnectClick()
    {
        // Logs out, then stores the disconnected flag and notifies listeners, then resets the
        // panel.
        SocialController.Instance.yahooController.LogoutYahoo();
        UpdateCurrentConnectState(false);
        SetDisconnectedState();
    }

    public void OnUpdateContactsClick()
    {
        _isUpdateClicked = true;
        OnConnectClick();
    }

    private void OnContactsFromNetworkLoaded(System.Collections.Generic.List<YahooController.YahooContact> yahooContacts)
    {
        var contactList = new System.Collections.Generic.List<GetContactsResponse.Contact>();

        foreach (var yahooContact in yahooContacts)
        {
            var contact = new GetContactsResponse.Contact();
            // The three parts are always joined with single spaces, so "Ann", an empty middle name
            // and "Lee" give "Ann  Lee" with two spaces.
            contact.fullName = yahooContact.givenName + " " + yahooContact.middleName + " " + yahooContact.familyName;
            // Null or empty phone and email become empty strings; emailPhoneData is not filled on
            // this path.
            contact.phoneNumber = string.IsNullOrEmpty(yahooContact.phone) ? string.Empty : yahooContact.phone;
            contact.email = string.IsNullOrEmpty(yahooContact.email) ? string.Empty : yahooContact.email;
            contactList.Add(contact);
        }

        // No check for an empty list; an empty result is still posted and saved.
        RestController.Instance.SaveContactsOnServerRequest(NewsletterSmsConstants.YahooContactsID, contactList);
    }

    private void OnSavedContactsOnServer(BaseResponse response)
    {
        // Ignores the response and the contacts ID, so it reacts to any save reported while
        // enabled.
        SetCurrentDateAsLastUpdate();
        UpdateCurrentConnectState(true);
        NewsletterSmsEvents.OnLoadContactsFromServer(_isUpdateClicked);
        SetConnectedState();
    }

    private void SetCurrentDateAsLastUpdate()
    {
        var today = DateTime.Now;
        // Quoted slashes stay literal under any culture, giving month/day/four-digit year with no
        // time.
        var dateText = today.Date.ToString("MM'/'dd'/'yyyy");

        PlayerPrefsHelper.SetLastUpdateForNetwork(PlayerPrefsHelper.CONNECT_YAHOO_LAST_UPDATE, dateText);
    }

    private void UpdateCurrentConnectState(bool isConnected)
    {
        PlayerPrefsHelper.SetConnectNetworkState("network_yahoo", isConnected);
        // The flag is written before the event so listeners read the new value.
        NewsletterSmsEvents.OnUpdateYahooConnectState();
    }
}
