/*
 * Drives creating and sending a new campaign for one category. A create-click records the
 * category, shows the product limit, loads the icon and requests the category's products. The
 * product response adds enabled products to the popup's shared list and then requests a new
 * campaign, whose response stores the UTM id and shows the created content. Sending is a chain of
 * three requests, each started by the response to the one before: add products, add recipients,
 * put into queue. The last response closes the popup, shows the sent count and saves the cooldown
 * time. Handlers are attached only while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class NewsletterNewCampaignCreatedPanel : MonoBehaviour
{
    [Header("Attached Products")]
    [SerializeField] private RawImage _iconImage;
    [SerializeField] private Text _categoryName;
    [SerializeField] private Text _numberOfItems;
    [SerializeField] private GameObject _attachedProductsPanel;

    [Header("Selected Contacts")]
    [SerializeField] private GameObject _selectedContactsPanel;
    [SerializeField] private GameObject _notSelectedContactsPanel;
    [SerializeField] private Text _numberOfSelectedContactsText;

    [Space]
    [SerializeField] private Button _sendMessageButton;

    [Space]
    [SerializeField] private Button categoryItemButton;

    private int _categoryId;

    private int _maxProductsToSelect;
    private string _maxNumberOfRecipients;
    private int _numberOfSelectedContacts;
    private List<GetProductPreviewResponse.ProductStuff> _totalListOfProducts;


    private void OnEnable()
    {
        NewsletterSmsEvents.OnCreateNewCampaignAction += OnCreateNewCampaignClicked;
        NewsletterSmsEvents.OnSelectedContactsDoneAction += SetSelectecContactsState;

        RestEvents.Instance.CreateNewCampaignEmailSmsResponseAction += OnNewCampaignCreated;
        RestEvents.Instance.UpdateCampaignEmailAddProductsResponseAction += OnAddProductsSent;
        RestEvents.Instance.UpdateCampaignEmailsSmsResponseAction += OnAddRecipientsSent;
        RestEvents.Instance.UpdateCampaignPutIntoQueueResponseAction += OnPutInQueueSent;
        RestEvents.Instance.getProductPreviewResponseAction += OnGetListOfProductsDone;

        // The category button is disabled only for an SMS building; with no NewsletterSmsPopup
        // instance it is treated as email and enabled.
        if (NewsletterSmsPopup.Instance != null)
        {
            if (NewsletterSmsPopup.Instance.IsSmsBuilding())
            {
                categoryItemButton.interactable = false;
            }
            else
            {
                categoryItemButton.interactable = true;
            }
        }
        else
        {
            categoryItemButton.interactable = true;
        }
    }

    private void OnDisable()
    {
        NewsletterSmsEvents.OnCreateNewCampaignAction -= OnCreateNewCampaignClicked;
        NewsletterSmsEvents.OnSelectedContactsDoneAction -= SetSelectecContactsState;
        
        RestEvents.Instance.CreateNewCampaignEmailSmsResponseAction -= OnNewCampaignCreated;
        RestEvents.Instance.UpdateCampaignEmailAddProductsResponseAction -= OnAddProductsSent;      
        RestEvents.Instance.UpdateCampaignEmailsSmsResponseAction -= OnAddRecipientsSent;
        RestEvents.Instance.UpdateCampaignPutIntoQueueResponseAction -= OnPutInQueueSent;
        RestEvents.Instance.getProductPreviewResponseAction -= OnGetListOfProductsDone;
    }

    private void OnCreateNewCampaignClicked(int categoryId, string iconUrl, string categoryName, string totalProducts)
    {
        _categoryId = categoryId;
        // Clearing the texture keeps the previous category's image from showing while the new one
        // loads, or at all when the url is empty.
        _iconImage.texture = null;

        _maxProductsToSelect = GetMaxNumberOfProductsToSelect();
        _maxNumberOfRecipients = UserData.Instance.NewsletterMaxNofRecipients;

        _categoryName.text = categoryName;
        // Both sides show the maximum, so 5 gives "5 / 5" followed by the localized label.
        _numberOfItems.text = _maxProductsToSelect.ToString() + " / " + _maxProductsToSelect.ToString() + " " + I2.Loc.ScriptLocalization.sms_details_select_category_items;

        if (!string.IsNullOrEmpty(iconUrl))
        {
            StartCoroutine(LoadIconImageCoroutine(iconUrl));
        }
        
        SetVisibilityAttachedProductsPanel();
        SendToServerGetListOfProducts();
    }

    private IEnumerator LoadIconImageCoroutine(string url)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                Texture2D texture = www.texture;
                yield return null;
                if (texture != null)
                {
                    _iconImage.texture = texture;
                }
            }
        }
    }

    private void SetVisibilityAttachedProductsPanel()
    {
        // With a limit of 0 the attached products panel is hidden, and OnCategoryItemClick does
        // nothing.
        _attachedProductsPanel.SetActive((_maxProductsToSelect > 0));
    }

    private void SendToServerGetListOfProducts()
    {
        // A count of 9999 from offset 0 asks for the category's products in one page.
        RestController.Instance.GetProductPreviewRequest(_categoryId.ToString(), paginationOffset: 0, paginationCount: 9999, kw: "-");
    }

    private void OnGetListOfProductsDone(GetProductPreviewResponse response)
    {
        var values = response.data.values;
        // The list belongs to NewsletterAddCollectionPopup and is appended to here, not cleared,
        // so each product response adds to what is already there.
        _totalListOfProducts = NewsletterAddCollectionPopup.Instance.TotalListOfProducts;
        if (values.Count > 0)
        {
            foreach (KeyValuePair<string, GetProductPreviewResponse.ProductStuff> item in values)
            {
                // Only products with is_disabled equal to 0 can be picked for the campaign.
                if (item.Value.is_disabled == 0)
                    _totalListOfProducts.Add(item.Value);
            }
        }

        // The campaign is created only after the product list arrives, so _totalListOfProducts is
        // set before any send.
        SendToServerCreateNewCampaign();
    }

    private void SendToServerCreateNewCampaign()
    {
        NewCampaignEmailSmsRequest request = new NewCampaignEmailSmsRequest
        {
            categoryId = _categoryId.ToString(),
            name = _categoryName.text + " campaign",
            templateId = NewsletterAddCollectionPopup.Instance.MarketingItemData.GetValueInt("newsletter_sms_template_id_bundle_key")
        };

        RestController.Instance.CreateNewCampaignEmailSms(request, UserData.Instance.NewsletterSmsBuildingType);
    }

    private void OnNewCampaignCreated(NewCampaignEmailSmsResponse response)
    {
        ScreenController.Instance.HideLoader();
        // The UTM id stored here identifies the campaign in all three send requests that follow.
        NewsletterAddCollectionPopup.Instance.UtmCampaign = response.data.utmCampaign;
        NewsletterAddCollectionPopup.Instance.NumberOfSelectedProducts = response.data.numberOfSelectedProducts;
        NewsletterAddCollectionPopup.Instance.ShowNewCampaignCreatedContent();
    }

    private int GetMaxNumberOfProductsToSelect()
    {
        return NewsletterAddCollectionPopup.Instance.MarketingItemData.GetValueInt("newsletter_add_collection_number_of_products_bundle_key");
    }

    private void UpdateNumberOfSelectedContacts()
    {
    }

    private void SetSelectecContactsState(int numberOfSelectedContacts)
    {
        _numberOfSelectedContacts = numberOfSelectedContacts;
        // Example: 3 selected with a maximum of "100" shows "3 / 100".
        _numberOfSelectedContactsText.text = _numberOfSelectedContacts.ToString() + " / " + _maxNumberOfRecipients;

        if (_numberOfSelectedContacts > 0)
        {
            ActivateSendMessagesState();
        }
        else
        {
            DeactivateSendMessagesState();
        }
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

    public void OnCategoryItemClick()
    {
        if (_maxProductsToSelect > 0)
        {
            Bundle bundle = new Bundle();
            bundle.AddKey("newsletter_product_category_name_bundle_key", _categoryName.text);
            ScreenController.Instance.ShowPopupOnMapOver("NewsletterListOfProductsToSelectPopup", bundle);
        }
    }

    public void OnListOfContactsClick()
    {
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterAddRecipientsPopup");
    }

    private int GetSubscribedContactsCount()
    {
        // Counts the device contacts whose isUnsubscribed flag is false.
        return UserData.Instance.DeviceContacts.Where(item => (item.isUnsubscribed == false)).ToList().Count;
    }

    public void OnSendMessageClick()
    {
        int value = 0;
        print("First 2");
        SocialNetworkType socialNetworkType = SocialNetworkType.email;
        bool isSmsBuilding = NewsletterSmsPopup.Instance.IsSmsBuilding();
        if (isSmsBuilding)
        {
            socialNetworkType = SocialNetworkType.sms;
        }

        // value is filled by ref with the minutes left when the cooldown has not passed.
        if (!ShareHelper.IsCoolDawnAvailable(socialNetworkType, ref value))
        {
            // The SMS or newsletter wording is chosen to match the building type.
            string text = isSmsBuilding ? ScriptLocalization.Get("popup_cooldown_sms_1_part") : ScriptLocalization.Get("popup_cooldown_newsletter_1_part");
            string end = isSmsBuilding ? ScriptLocalization.Get("popup_cooldown_sms_2_part") : ScriptLocalization.Get("popup_cooldown_newsletter_2_part");

            string res = FlipFont.AdjustSMSEmailTxt(text, value.ToString(), end);
            ScreenController.Instance.toast.ShowToast(res, SFErrorType.warning, 2f);
            return;
        }

        // At least one contact is needed; the loader shown here stays up until OnPutInQueueSent
        // hides it.
        if (_numberOfSelectedContacts > 0)
        {
            ScreenController.Instance.ShowLoader();
            SendToServerAddProducts();
        }
        else
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.sms_newsletter_camaign_choose_contact_hint, SFErrorType.warning, 2f);
        }
        
    }

    private void SendToServerAddProducts()
    {
        HashSet<int> randomSelectedProducts = GetRandomSelectedProducts();

        UpdateCampaignAddProductsRequest request = new UpdateCampaignAddProductsRequest
        {
            utmCampaign = NewsletterAddCollectionPopup.Instance.UtmCampaign,
            products = randomSelectedProducts
        };

        string ss = request.utmCampaign + " products : ";
        foreach(int id in request.products)
        {
            ss += id.ToString() + " ";
        }

        RestController.Instance.UpdateCampaignEmailAddProducts(request);
    }

    /// <summary>
    /// Products chosen by hand in the popup are returned as they are. Otherwise ids are added to
    /// that same set: all products when the limit is larger than the list, else random indexes
    /// until the set holds the limit of distinct ids. Example: a limit of 3 with 10 products draws
    /// random indexes, and repeated picks leave the set unchanged until it holds 3 ids. A limit of
    /// 0 returns the empty set.
    /// </summary>
    private HashSet<int> GetRandomSelectedProducts()
    {
        HashSet<int> selectedProductsIds = NewsletterAddCollectionPopup.Instance.ListOfProductsId;
        if (selectedProductsIds.Count > 0)
            return selectedProductsIds;

        int attachedProductsSize = _maxProductsToSelect;
        if (attachedProductsSize > _totalListOfProducts.Count)
        {
            foreach (GetProductPreviewResponse.ProductStuff product in _totalListOfProducts)
            {
                // int.Parse throws a FormatException on a product ID that is not a number.
                selectedProductsIds.Add(int.Parse(product.ID));
            }

            return selectedProductsIds;
        }

        while (selectedProductsIds.Count < attachedProductsSize)
        {
            int index = UnityEngine.Random.Range(0, _totalListOfProducts.Count);
            selectedProductsIds.Add(int.Parse(_totalListOfProducts[index].ID));
        }

        return selectedProductsIds;
    }

    private void OnAddProductsSent(BaseResponse baseResponse)
    {
        SendToServerAddRecipients();
    }

    private void SendToServerAddRecipients()
    {
        List<GetContactsResponse.Contact> selectedContacts = UserData.Instance.SelectedContacts;

        List<UpdateCampaignAddRecipientsRequest.Recipient> recipients = null;
        // The contact's emailPhoneData goes into the email field for email buildings and into
        // phoneNumber for SMS buildings.
        if(!NewsletterSmsPopup.Instance.IsSmsBuilding())
            recipients = selectedContacts
                                .Select(contact => new UpdateCampaignAddRecipientsRequest.Recipient { name = contact.fullName, email = contact.emailPhoneData })
                                .ToList();
        else
            recipients = selectedContacts
                               .Select(contact => new UpdateCampaignAddRecipientsRequest.Recipient { name = contact.fullName, phoneNumber = contact.emailPhoneData })
                               .ToList();

        UpdateCampaignAddRecipientsRequest request = new UpdateCampaignAddRecipientsRequest
        {
            utmCampaign = NewsletterAddCollectionPopup.Instance.UtmCampaign,
            recipients = recipients
        };
        print("some contacts: " + selectedContacts.Count);
        RestController.Instance.UpdateCampaignEmailsSmsAddRecipients(request);
    }

    private void OnAddRecipientsSent(BaseResponse baseResponse)
    {
        SendToServerOnPutInQueue();
    }

    private void SendToServerOnPutInQueue()
    {
        UpdateCampaignPutIntoQueueRequest request = new UpdateCampaignPutIntoQueueRequest
        {
            utmCampaign = NewsletterAddCollectionPopup.Instance.UtmCampaign,
            status = NewsletterSmsConstants.PUT_INTO_QUEUE_STATUS
        };

        RestController.Instance.UpdateCampaignPutIntoQueue(request);
    }

    private void OnPutInQueueSent(BaseResponse baseResponse)
    {
        // The add-collection popup is closed before the result popup opens with the number of
        // contacts messaged.
        NewsletterAddCollectionPopup.Instance.OnClosePopup();

        Bundle bundle = new Bundle();
        bundle.AddKey("newsletter_sms_number_of_sent_messages_bundle_key", _numberOfSelectedContacts);
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterMessagesSentPopup", bundle);

        Debug.Log("1 " + UserData.Instance.NewsletterSmsBuildingType);
        SocialNetworkType socialNetworkType = SocialNetworkType.email;
        // Checking for null first means a missing building type falls back to email.
        if (UserData.Instance.NewsletterSmsBuildingType != null && UserData.Instance.NewsletterSmsBuildingType.Equals("sms"))
        {
            socialNetworkType = SocialNetworkType.sms;
        }
        // Saving the send time starts the cooldown that IsCoolDawnAvailable checks on the next
        // send.
        PlayerPrefsHelper.SaveCooldawnPostTime(socialNetworkType, DateFormatHelper.GetCurrentTimeInSeconds());

        ScreenController.Instance.HideLoader();
    }

    public RectTransform GetSendButtonRt()
    {
        // Returns null when no send button is assigned.
        if (_sendMessageButton == null)
            return null;

        return _sendMessageButton.image.rectTransform;
    }

}
