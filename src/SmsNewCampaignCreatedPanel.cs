/*
 * Drives the SMS or email campaign screen inside SmsCreateCampaignPopup. Start reads the title and
 * description from the popup's item data and asks the server to create a campaign. The returned
 * utmCampaign then identifies the campaign in every later request. A done event from the contact
 * picker supplies the selected count, which switches between the empty and selected panels.
 * Sending runs as a chain: a cooldown check, then an add-recipients request, then on its response
 * a put-into-queue request, then on that response the popup closes, a messages-sent popup opens
 * and the SMS cooldown time is saved. The response handlers are attached only while the panel is
 * enabled, so responses raised while it is disabled are not handled here.
 */
using DG.Tweening;

using I2.Loc;

using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class SmsNewCampaignCreatedPanel : MonoBehaviour
{
    [SerializeField]
    private Text _titleText;

    [SerializeField]
    private Text _messageText;

    [SerializeField]
    private GameObject _notSelectedContactsPanel;

    [SerializeField]
    private GameObject _selectedContactsPanel;

    [SerializeField]
    private Text _numberOfSelectedContactsText;

    [SerializeField]
    private Button listOfContactsButton;

    [SerializeField]
    private Button sendTextMessegeButton;

    /// <summary>
    /// Set only by the contacts-done event. It stays 0 until then, so sending is refused.
    /// </summary>
    private int _numberOfSelectedContacts;
    /// <summary>
    /// Holds null until the create-campaign response arrives. The add-recipients and queue requests
    /// both send this value.
    /// </summary>
    private string _utmCampaign { get; set; }
    /// <summary>
    /// Used only in the count label, as the part after the slash.
    /// </summary>
    private string _maxNumberOfRecipients;


    private void OnEnable()
    {
        // Every create or update response raised on these shared events reaches this panel while
        // it is enabled.
        RestEvents.Instance.CreateNewCampaignEmailSmsResponseAction += OnNewCampaignCreated;
        NewsletterSmsEvents.OnSelectedContactsDoneAction += SetSelectecContactsState;
        RestEvents.Instance.UpdateCampaignEmailsSmsResponseAction += OnAddRecipientsSent;
        RestEvents.Instance.UpdateCampaignPutIntoQueueResponseAction += OnPutInQueueSent;
    }

    private void OnDisable()
    {
        RestEvents.Instance.CreateNewCampaignEmailSmsResponseAction -= OnNewCampaignCreated;
        NewsletterSmsEvents.OnSelectedContactsDoneAction -= SetSelectecContactsState;
        RestEvents.Instance.UpdateCampaignEmailsSmsResponseAction -= OnAddRecipientsSent;
        RestEvents.Instance.UpdateCampaignPutIntoQueueResponseAction -= OnPutInQueueSent;
    }
    
    /// <summary>
    /// Start runs after OnEnable, so the response handler is attached before the create request
    /// goes out.
    /// </summary>
    private void Start()
    {
        InitItemData();
        SendToServerCreateNewCampaign();
    }

    private void InitItemData()
    {
        _titleText.text = SmsCreateCampaignPopup.Instance.SmsCampaignItemData.GetValueStr("newsletter_add_collection_title_bundle_key");
        _messageText.text = SmsCreateCampaignPopup.Instance.SmsCampaignItemData.GetValueStr("newsletter_add_collection_description_bundle_key");

        _maxNumberOfRecipients = UserData.Instance.SmsMaxNofRecipients;
    }

    private void SendToServerCreateNewCampaign()
    {
        NewCampaignEmailSmsRequest newCampaignEmailSmsRequest = new NewCampaignEmailSmsRequest()
        {
            templateId = SmsCreateCampaignPopup.Instance.SmsCampaignItemData.GetValueInt("newsletter_sms_template_id_bundle_key")
        };

        string newsletterSmsBuildingType = UserData.Instance.NewsletterSmsBuildingType;
        RestController.Instance.CreateNewCampaignEmailSms(newCampaignEmailSmsRequest, newsletterSmsBuildingType);
    }

    private void OnNewCampaignCreated(NewCampaignEmailSmsResponse response)
    {
        _utmCampaign = response.data.utmCampaign;

        string str = string.Empty;
        str += response.data.code +
               " " + response.data.message +
               " " + response.data.numberOfSelectedProducts +
               " " + response.data.utmCampaign;

        // The loader is hidden and the popup shown only once the campaign exists on the server.
        ScreenController.Instance.HideLoader();

        SmsCreateCampaignPopup.Instance.ShowPopup();
    }

    /// <summary>
    /// The count comes from the done event and the maximum from the building level. With zero
    /// selected, the empty-state panel shows and sending is refused, yet the label still reads
    /// "0 / max".
    /// </summary>
    private void SetSelectecContactsState(int numberOfSelectedContacts)
    {
        _numberOfSelectedContacts = numberOfSelectedContacts;

        if (_numberOfSelectedContacts > 0)
        {
            ActivateSendMessagesState();
        }
        else
        {
            DeactivateSendMessagesState();
        }

        _numberOfSelectedContactsText.text = _numberOfSelectedContacts + " / " + _maxNumberOfRecipients;
    }

    private void ActivateSendMessagesState()
    {
        _selectedContactsPanel.SetActive(true);
        _notSelectedContactsPanel.SetActive(false);

        UpdateNumberOfSelectedContacts();
    }

    private void DeactivateSendMessagesState()
    {
        _selectedContactsPanel.SetActive(false);
        _notSelectedContactsPanel.SetActive(true);
    }

    private void UpdateNumberOfSelectedContacts()
    {
    }

    /// <summary>
    /// The picker's done event comes back through SetSelectecContactsState.
    /// </summary>
    public void OnListOfContactsClick()
    {
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterAddRecipientsPopup");      
    }

    private int GetSubscribedContactsCount()
    {
        List<GetContactsResponse.Contact> unsubscribedContacts = UserData.Instance.DeviceContacts.Where(item => !item.isUnsubscribed).ToList();

        return unsubscribedContacts.Count;
    }

    /// <summary>
    /// The channel is email unless the popup reports an SMS building. The cooldown check runs
    /// before the contact count is checked.
    /// </summary>
    public void OnSendMessageClick()
    {
        int numberOfHoursToWaitUntilNextPost = 0;
        var socialNetworkType = SocialNetworkType.email;
        var isSmsBuilding = NewsletterSmsPopup.Instance.IsSmsBuilding();
        if (isSmsBuilding)
            socialNetworkType = SocialNetworkType.sms;

        if (!ShareHelper.IsCoolDawnAvailable(socialNetworkType, ref numberOfHoursToWaitUntilNextPost))
        {
            string str1 = ScriptLocalization.Get("popup_cooldown_sms_1_part");
            string str2 = ScriptLocalization.Get("popup_cooldown_sms_2_part");
            // The toast reads part one, the hours, then part two. For example, 5 hours gives the
            // first part, "5", then the second part.
            string message = string.Format("{0} {1} {2}", str1, numberOfHoursToWaitUntilNextPost, str2);
            ScreenController.Instance.toast.ShowToast(message, SFErrorType.warning);
            return;
        }
        
        if (_numberOfSelectedContacts > 0)
        {
            // This loader stays up until OnPutInQueueSent hides it.
            ScreenController.Instance.ShowLoader();
            SendToServerAddRecipients();
        }
        else
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.sms_newsletter_camaign_choose_contact_hint, SFErrorType.warning);
        }
    }

    void SendToServerAddRecipients()
    {
        // Recipients are built from the contact list in UserData, not from the stored count. Each
        // contact's fullName becomes the name, and emailPhoneData is sent as phoneNumber.
        List<GetContactsResponse.Contact> selectedContacts = UserData.Instance.SelectedContacts;

        List<UpdateCampaignAddRecipientsRequest.Recipient> contactsToSend = selectedContacts.Select(contact => new UpdateCampaignAddRecipientsRequest.Recipient
        {
            name = contact.fullName,
            phoneNumber = contact.emailPhoneData 
        }).ToList();

        UpdateCampaignAddRecipientsRequest updateCampaignAddRecipientsRequest = new UpdateCampaignAddRecipientsRequest()
        {
            utmCampaign = _utmCampaign,
            recipients = contactsToSend
        };
        
        Debug.Log("contactsToSend : " + contactsToSend.Count);

        RestController.Instance.UpdateCampaignEmailsSmsAddRecipients(updateCampaignAddRecipientsRequest);
    }

    /// <summary>
    /// The response content is not inspected: any add-recipients response moves straight on to
    /// queueing.
    /// </summary>
    void OnAddRecipientsSent(BaseResponse baseResponse)
    {
        SendToServerOnPutInQueue();
    }

    void SendToServerOnPutInQueue()
    {
        UpdateCampaignPutIntoQueueRequest updateCampaignPutIntoQueueRequest = new UpdateCampaignPutIntoQueueRequest()
        {
            utmCampaign = _utmCampaign,
            status = NewsletterSmsConstants.PUT_INTO_QUEUE_STATUS
        };
        
        RestController.Instance.UpdateCampaignPutIntoQueue(updateCampaignPutIntoQueueRequest);
    }

    /// <summary>
    /// Reports the stored selected count as the number of sent messages. The cooldown time is saved
    /// under SocialNetworkType.sms in seconds, and the loader from OnSendMessageClick is hidden
    /// last.
    /// </summary>
    void OnPutInQueueSent(BaseResponse baseResponse)
    {
        SmsCreateCampaignPopup.Instance.OnClosePopup();

        Bundle bundle = new Bundle();
        bundle.AddKey("newsletter_sms_number_of_sent_messages_bundle_key", _numberOfSelectedContacts);
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterMessagesSentPopup", bundle);

        Debug.Log("4 " + UserData.Instance.NewsletterSmsBuildingType);
        PlayerPrefsHelper.SaveCooldawnPostTime(SocialNetworkType.sms, DateFormatHelper.GetCurrentTimeInSeconds());
        ScreenController.Instance.HideLoader();
    }

    /// <summary>
    /// Returns the RectTransform of the button's image, not of the button object itself.
    /// </summary>
    public RectTransform GetListOfContactsButtonRt()
    {
        return listOfContactsButton.image.rectTransform;
    }

    public RectTransform GetSendTextMessegesButtonRt()
    {
        return sendTextMessegeButton.image.rectTransform;
    }
}
