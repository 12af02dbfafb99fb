/*
 * Connects the device address book to the newsletter. On Connect or Update, the Contacts plugin
 * loads the device contacts. The name and the first phone and email of each contact are copied
 * into a list, which is posted to the server. The save event stores today's date, marks the phone
 * connected in PlayerPrefs and refreshes the panel. While enabled, the component also gives the
 * tutorial its connect button and its connect action. Disconnecting only clears the stored flag;
 * no account is signed out.
 */
using ContactsPlugin;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ConnectToPhoneController : MonoBehaviour
{
    [Header("Update panel")] [SerializeField]
    private Text _lastUpdateText;

    [SerializeField] private Button _updateContactsButton;

    [Header("Status panel")] [SerializeField]
    private GameObject _connectedStatus;

    [SerializeField] private GameObject _disconnectedStatus;
    [SerializeField] private Button connectButton;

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
        TutorialController.Instance.SetConnectButtonRt(connectButton.image.rectTransform);
        // This is an assignment, so it replaces any action set before; the last enabled controller
        // wins.
        TutorialController.Instance.ExecutionAction = OnConnectClick;
    }

    private void OnDisable()
    {
        RestEvents.Instance.saveContactsOnServerAction -= OnSavedContactsOnServer;
        // Runs on every disable, including when the popup closes.
        TutorialController.Instance.HandleSmsNewsletterTutorial(5);
    }

    private void Start()
    {
        if (IsPhoneConnected())
        {
            SetConnectedState();
        }
        else
        {
            SetDisconnectedState();
        }
    }

    private bool IsPhoneConnected()
    {
        return PlayerPrefsHelper.IsConnectedNetwork("network_phone");
    }

    private void SetConnectedState()
    {
        _lastUpdateText.text =
            PlayerPrefsHelper.GetLastUpdateForNetwork(PlayerPrefsHelper.CONNECT_PHONE_LAST_UPDATE, true);
        _updateContactsButton.interactable = true;

        _connectedStatus.SetActive(true);
        _disconnectedStatus.SetActive(false);
    }

    private void SetDisconnectedState()
    {
        _lastUpdateText.text = PlayerPrefsHelper.GetLastUpdateForNetwork(PlayerPrefsHelper.CONNECT_PHONE_LAST_UPDATE);
        _updateContactsButton.interactable = false;
        _connectedStatus.SetActive(false);
        _disconnectedStatus.SetActive(true);
        _isUpdateClicked = false;
    }

    public void OnConnectClick()
    {
        ScreenController.Instance.ShowLoader();
        // The failure callback hides the loader; on success the loader is left up while the list
        // is saved.
        Contacts.LoadContactsFromDevice(OnContactsFromDeviceLoaded, OnContactsFromDeviceFailed);
    }

    public void OnDisconnectClick()
    {
        UpdateCurrentConnectState(false);

        SetDisconnectedState();
    }

    public void OnUpdateContactsClick()
    {
        _isUpdateClicked = true;
        OnConnectClick();
    }

    private void OnContactsFromDeviceLoaded()
    {
        Debug.Log("LoadContactsFromDevice6");
        var phoneContactList = new System.Collections.Generic.List<GetContactsResponse.Contact>();

        // Every device contact is kept, with no filter on missing names, unlike the Gmail path.
        foreach (var contact in Contacts.ContactsFromDevice)
        {
            var phoneContact = new GetContactsResponse.Contact();
            phoneContact.fullName = contact.Name;

            // Only the first phone and the first email are used; empty ones leave the field unset.
            if (contact.Phones.Count > 0 && !string.IsNullOrEmpty(contact.Phones[0].Number))
            {
                phoneContact.phoneNumber = contact.Phones[0].Number;
            }

            if (contact.Emails.Count > 0 && !string.IsNullOrEmpty(contact.Emails[0].Address))
            {
                phoneContact.email = contact.Emails[0].Address;
            }


            // emailPhoneData is not filled here, unlike the Gmail path.
            phoneContactList.Add(phoneContact);
        }

        Debug.Log("LoadContactsFromDevice7: " + phoneContactList.Count);
        // Uses the same save request as the other sources, keyed by PhoneContactsID.
        RestController.Instance.SaveContactsOnServerRequest(NewsletterSmsConstants.PhoneContactsID, phoneContactList);
    }

    private void OnSavedContactsOnServer(BaseResponse response)
    {
        Debug.Log("LoadContactsFromDevice9: ");
        // Ignores the response and the contacts ID, so it reacts to any save reported while
        // enabled; the date is stored before SetConnectedState reads it.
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

        PlayerPrefsHelper.SetLastUpdateForNetwork(PlayerPrefsHelper.CONNECT_PHONE_LAST_UPDATE, dateText);
    }

    private void UpdateCurrentConnectState(bool isConnected)
    {
        PlayerPrefsHelper.SetConnectNetworkState("network_phone", isConnected);
        // The flag is written before the event, so listeners such as ConnectToPanel read the new
        // value.
        NewsletterSmsEvents.OnUpdatePhoneConnectState();
    }

    private void OnContactsFromDeviceFailed(string errorMessage)
    {
        print("OnContactsFromDeviceFailed: " + errorMessage);
        ScreenController.Instance.HideLoader();
    }
}
