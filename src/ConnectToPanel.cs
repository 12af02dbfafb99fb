/*
 * Shows whether Gmail, Yahoo and the phone are connected by swapping sprites on three buttons, and
 * opens the matching popup when one is tapped. The flags are read from PlayerPrefsHelper at Start.
 * They are read again whenever a controller raises its NewsletterSmsEvents state event while this
 * panel is enabled. After a save that a controller reports, it can also show the contacts-updated
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectToPanel : MonoBehaviour
{
    [SerializeField] private Sprite _connectedStateSprite;
    [SerializeField] private Sprite _disconnectedStateSprite;

    [Header("Gmail")] [SerializeField] private Button _gmailButton;

    [Header("Yahoo")] [SerializeField] private Button _yahooButton;

    [Header("Phone")] [SerializeField] private Button _phoneButton;
    
    [SerializeField] private bool _isListOfContactsWaitingFromServer;

    private void OnEnable()
    {
        NewsletterSmsEvents.OnUpdatePhoneConnectStateAction += SetCurrentStatePhone;
        NewsletterSmsEvents.OnUpdateGmailConnectStateAction += SetCurrentStateGmail;
        NewsletterSmsEvents.OnUpdateYahooConnectStateAction += SetCurrentStateYahoo;
        NewsletterSmsEvents.OnLoadContactsFromServerAction += OnContactsSavedOnServer;
    }


    private void OnDisable()
    {
        NewsletterSmsEvents.OnUpdatePhoneConnectStateAction -= SetCurrentStatePhone;
        NewsletterSmsEvents.OnUpdateGmailConnectStateAction -= SetCurrentStateGmail;
        NewsletterSmsEvents.OnUpdateYahooConnectStateAction -= SetCurrentStateYahoo;
        NewsletterSmsEvents.OnLoadContactsFromServerAction -= OnContactsSavedOnServer;
    }

    /// <summary>
    /// The flag is the controller's update flag, so the popup appears only once the update button
    /// has been used since the last disconnect.
    /// </summary>
    private void OnContactsSavedOnServer(bool showUpdatedPopup)
    {
        if (showUpdatedPopup)
        {
            ScreenController.Instance.ShowPopupOnMapOver("NewsletterSmsContactsUpdatedPopup");
        }
    }

    private void Start()
    {
        // Empties the unsubscribed device contacts held in the shared UserData each time the panel
        // starts.
        UserData.Instance.DeviceContactUnsubscrined.Clear();
        SetCurrentStateGmail();
        SetCurrentStateYahoo();
        SetCurrentStatePhone();
    }
    
     /// <summary>
     /// The key strings must match the ones the controllers write, such as "network_gmail" here.
     /// </summary>
     private void SetCurrentStateGmail()
    {
        if (PlayerPrefsHelper.IsConnectedNetwork("network_gmail"))
        {
            _gmailButton.image.sprite = _connectedStateSprite;
        }
        else
        {
            _gmailButton.image.sprite = _disconnectedStateSprite;
        }
    }

    private void SetCurrentStateYahoo()
    {
        if (PlayerPrefsHelper.IsConnectedNetwork("network_yahoo"))
        {
            _yahooButton.image.sprite = _connectedStateSprite;
        }
        else
        {
            _yahooButton.image.sprite = _disconnectedStateSprite;
        }
    }

    private void SetCurrentStatePhone()
    {
        if (PlayerPrefsHelper.IsConnectedNetwork("network_phone"))
        {
            _phoneButton.image.sprite = _connectedStateSprite;
        }
        else
        {
            _phoneButton.image.sprite = _disconnectedStateSprite;
        }
    }

    public void OnGmailClick()
    {
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterConnectToGmailPopup");
    }

    public void OnYahooClick()
    {
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterConnectToYahooPopup");
    }

    public void OnPhoneClick()
    {
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterConnectToPhonePopup");
    }
    
    public void OnListOfContactsClick()
    {
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterLOCToSubscribePopup");
    }

    /// <summary>
    /// Returns the phone button's rect transform, not the Gmail or Yahoo one.
    /// </summary>
    public RectTransform GetConnectButtonRt()
    {
        return _phoneButton.image.rectTransform;
    }
}
