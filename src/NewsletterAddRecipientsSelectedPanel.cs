/*
 * Footer of the recipient popup. It shows "selected / max" from each OnSelectedContactToBeSend
 * broadcast, and once at least one contact is picked it clears the tutorial's must-select flag and
 * advances the tutorial step for the current mode. Done copies the selection from
 * ListOfItemsCommonBehaviour.Instance into UserData, closes the popup and reports the count.
 * Close, or Done with nothing selected, clears the calling popup's selection and reports 0. A
 * tutorial that requires a selection can stop that.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsletterAddRecipientsSelectedPanel : MonoBehaviour
{
    [SerializeField]
    private Text _numberOfSelectedContactsText;

    [SerializeField]
    private Button sendButton;

    private UserData _userData;
    /// <summary>
    /// Last count broadcast; OnDoneClick uses it to choose between keeping the selection and
    /// closing.
    /// </summary>
    private int _numberOfSelectedContacts;
    private int _maxNumberOfRecipients;

    private void Awake()
    {
        CacheComponents();
    }

    private void OnEnable()
    {
        NewsletterSmsEvents.OnSelectedContactToBeSendAction += OnUpdateSelectedContactsArea;
    }

    private void OnDisable()
    {
        NewsletterSmsEvents.OnSelectedContactToBeSendAction -= OnUpdateSelectedContactsArea;
    }

    private void CacheComponents()
    {
        _userData = UserData.Instance;
        switch (UserData.Instance.NewsletterSmsBuildingType)
        {
            case "email":
                _maxNumberOfRecipients = int.Parse(_userData.NewsletterMaxNofRecipients);
                break;
            case "sms":
                _maxNumberOfRecipients = int.Parse(_userData.SmsMaxNofRecipients);
                break;
        }
    }

    private void OnUpdateSelectedContactsArea(int selecetedContacts, int maxContacts)
    {
        Debug.Log("OnUpdateSelectedContactsArea");
        Debug.Log("selecetedContacts " + selecetedContacts);
        Debug.Log("maxContacts: " + maxContacts);
        _numberOfSelectedContacts = selecetedContacts;
        // Example: 3 selected with a cap of 50 shows "3 / 50".
        _numberOfSelectedContactsText.text = _numberOfSelectedContacts + " / " + maxContacts;

        if (_numberOfSelectedContacts > 0)
        {
            TutorialController.Instance.MustSelectContactSmsOrNewsletter = false;

            switch (UserData.Instance.NewsletterSmsBuildingType)
            {
                case "email":
                    TutorialController.Instance.HandleSmsNewsletterTutorial(13);
                    break;
                case "sms":
                    TutorialController.Instance.HandleSmsNewsletterTutorial(11);
                    break;
            }
        }
    }

    public void OnDoneClick()
    {
        if (_numberOfSelectedContacts > 0)
        {
            // Reads through the static instance, that is, whichever list panel woke last.
            UserData.Instance.SelectedContacts = ListOfItemsCommonBehaviour.Instance.GetListOfSelectedContacts();
            NewsletterAddRecipientsPopup.Instance.OnClosePopup();
            NewsletterSmsEvents.OnSelectedContactsDone(_numberOfSelectedContacts);
        }
        else
        {
            // When the tutorial asks the user to skip, the popup stays open.
            if (TutorialController.Instance.ShowSkipTutorialIfMustSelectContact())
                return;
            OnCloseClick();
        }
    }

    public void OnCloseClick()
    {
        // Clears the selection in the popup for the current mode, when that popup exists.
        switch (UserData.Instance.NewsletterSmsBuildingType)
        {
            case "email":
                if (NewsletterAddCollectionPopup.Instance != null)
                {
                    NewsletterAddCollectionPopup.Instance.DeselectSelectedContacts();
                }
                break;

            case "sms":
                if (SmsCreateCampaignPopup.Instance != null)
                {
                    SmsCreateCampaignPopup.Instance.DeselectSelectedContacts();
                }
                break;
        }

        NewsletterAddRecipientsPopup.Instance.OnClosePopup();
        // A count of 0 tells listeners that nothing was chosen.
        NewsletterSmsEvents.OnSelectedContactsDone(0);
    }

    public RectTransform GetSendButtonRt()
    {
        return sendButton.image.rectTransform;
    }
}
