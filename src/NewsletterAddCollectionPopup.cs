/*
 * Controls the add-collection popup, a singleton set in Awake, which starts hidden behind the
 * loader until its list panel finishes building. It stores the bundle passed on opening, which the
 * header reads, and switches between choosing a collection and the new-campaign-created content.
 * Selection state is shared: product ids and the product list are public collections, and contact
 * selection flags sit on UserData's device contacts. Showing the choose panel clears all of these
 * and reports zero selected contacts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewsletterAddCollectionPopup : BasePopup
{
    [SerializeField]
    private GameObject _chooseCollectionContent;

    [SerializeField]
    private GameObject _newCampaignCreatedContent;

    [SerializeField]
    private GameObject _backButton;

    [SerializeField]
    private AddCollectionListPanel addCollectionListPanel;

    [SerializeField]
    private Button listOfContactsButton;

    [SerializeField]
    private NewsletterNewCampaignCreatedPanel newsletterNewCampaignCreatedPanel;

    /// <summary>
    /// Ids of the products the user has picked; because it is a HashSet, adding the same id twice
    /// keeps one entry.
    /// </summary>
    [HideInInspector]
    public HashSet<int> ListOfProductsId = new HashSet<int>();

    [HideInInspector]
    public List<GetProductPreviewResponse.ProductStuff> TotalListOfProducts = new List<GetProductPreviewResponse.ProductStuff>();

    private CanvasGroup _canvasGroup;
    private NewsletterNewCampaignCreatedPanel _newsletterNewCampaignCreatedPanelScript;
    private Bundle _marketingItemData;
    private static NewsletterAddCollectionPopup _instance;

    public string numberOfProducts { get; set; }
    public Bundle MarketingItemData { get { return _marketingItemData; } }
    public static NewsletterAddCollectionPopup Instance { get { return _instance; } }
    [HideInInspector]
    public string UtmCampaign { get; set; }
    [HideInInspector]
    public int NumberOfSelectedProducts { get; set; }

    private void Awake()
    {
        // Instance is assigned in Awake, so other components should read it in Start or later; a
        // second popup would replace it.
        _instance = this;
        CacheComponents();
        DeselectSelectedContacts();
        // The popup starts invisible and non-clickable with the loader shown; the list panel calls
        // ShowPopup once its items are laid out.
        HidePopup();
    }

    public void OnActivateNewCampaignCreatedPanel(bool status)
    {
        // Toggles the panel script found on the parent of the new-campaign content, not that
        // content's own active state.
        _newsletterNewCampaignCreatedPanelScript.enabled = status;
    }

    private void CacheComponents()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
        _newsletterNewCampaignCreatedPanelScript = _newCampaignCreatedContent.transform.parent.GetComponent<NewsletterNewCampaignCreatedPanel>();
    }

    public override void OnStartPopup(Bundle bundle)
    {
        // The header panel reads this bundle in its Start.
        _marketingItemData = bundle;
    }

    public void ShowChooseCollectionPanel()
    {
        DeselectSelectedContacts();
        DeselectSelectedProducts();
        ClearTotalListOfProducts();
        // Reports zero selected contacts because the contacts were just deselected.
        NewsletterSmsEvents.OnSelectedContactsDone(0);

        OnActivateNewCampaignCreatedPanel(false);

        _chooseCollectionContent.SetActive(true);
        _newCampaignCreatedContent.SetActive(false);
        _backButton.SetActive(false);
    }

    public void ShowNewCampaignCreatedContent()
    {
        _chooseCollectionContent.SetActive(false);
        _newCampaignCreatedContent.SetActive(true);
        TutorialController.Instance.HandleSmsNewsletterTutorial(11);
        _backButton.SetActive(true);
    }

    public void ShowPopup()
    {
        ScreenController.Instance.HideLoader();
        // Alpha and blocksRaycasts change together, so the hidden popup neither shows nor catches
        // touches.
        _canvasGroup.alpha = 1f;
        _canvasGroup.blocksRaycasts = true;
    }

    private void HidePopup()
    {
        ScreenController.Instance.ShowLoader();
        _canvasGroup.alpha = 0f;
        _canvasGroup.blocksRaycasts = false;
    }

    public void DeselectSelectedContacts()
    {
        foreach(GetContactsResponse.Contact item in UserData.Instance.DeviceContacts)
        {
            // Only the selection flags are reset; the contact list itself is left unchanged.
            if(item.isSelectedToSend)
            {
                item.isSelectedToSend = false;
            }
        }
    }

    private void DeselectSelectedProducts()
    {
        ListOfProductsId.Clear();
    }

    private void ClearTotalListOfProducts()
    {
        TotalListOfProducts.Clear();
    }

    public void OnClosePopup()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    public NewsletterCollectionItem GetAddCollectionListPanelFirstElement()
    {
        return addCollectionListPanel.GetFirstCollectionItem();
    }

    public RectTransform GetListOfContactsButtonRt()
    {
        // Returns null when the button is not assigned, so callers can skip it.
        if (listOfContactsButton == null)
            return null;
        return listOfContactsButton.image.rectTransform;
    }

    public void ListOfContactsClick()
    {
        if (newsletterNewCampaignCreatedPanel != null)
            newsletterNewCampaignCreatedPanel.OnListOfContactsClick();
    }
}
