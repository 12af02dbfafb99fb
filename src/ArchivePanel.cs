/*
 * Builds a scrollable archive of past newsletter or SMS campaigns each time the archive tab is
 * clicked. A click clears earlier items and handlers, subscribes to two REST responses, shows the
 * loader and asks for the shop category tree. When the tree arrives, its subcategories are stored
 * in _listOfGategories, and only then is the campaign list requested, so thumbnails can be matched
 * by category id. Each campaign with one of three statuses gets an instantiated item under
 * _content, numbered from 1. The loader is hidden half a second later, after a one-frame layout
 * refresh for SMS buildings.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;

public class ArchivePanel : MonoBehaviour
{
    [SerializeField] private GameObject _content;
    [SerializeField] private GameObject _archiveItem;

    private const int STATUS_TO_BE_SENT = 3;
    private const int STATUS_SENT = 10;
    private const int STATUS_SENDING_ERROR = 20;

    private RectTransform _archiveGrid;
    private RectTransform _contentSms;
    private ContentSizeFitter _contentSizeFitter;

    private const float ARCHIVE_ITEM_HEIGHT = 410.0f;
    private const float WIDESCREEN_ASPECT_RATIO = 1.77f;

    private List<GetCategoriesTreeResponse.SubCategory> _listOfGategories = new List<GetCategoriesTreeResponse.SubCategory>();

    private void OnEnable()
    {
        NewsletterSmsEvents.OnTabAchiveClickAction += OnTabAchiveClick;
        NewsletterSmsEvents.OnTabAccesToEmailsSmsClickAction += OnTabAccesToEmailsClick;
    }

    private void OnDisable()
    {
        NewsletterSmsEvents.OnTabAchiveClickAction -= OnTabAchiveClick;
        NewsletterSmsEvents.OnTabAccesToEmailsSmsClickAction -= OnTabAccesToEmailsClick;
    }

    private void Start()
    {
        // Components are cached only for SMS buildings, so _archiveGrid, _contentSms and
        // _contentSizeFitter stay null otherwise; RefreshGridOnNextFrame is only started under the
        // same check.
        if (IsThisSmsBuilding())
        {
            CacheComponents();
            AlignGridDependingOnAspectRatio();
        }
    }

    private void CacheComponents()
    {
        _archiveGrid = _content.GetComponent<RectTransform>();
        // The scrolled content rect is the grid's parent, and it is moved back to the top in
        // RefreshGridOnNextFrame.
        _contentSms = _archiveGrid.transform.parent.GetComponent<RectTransform>();
        _contentSizeFitter = _content.GetComponent<ContentSizeFitter>();
    }

    private void AlignGridDependingOnAspectRatio()
    {
        float ratio = (float)Screen.width / (float)Screen.height;
        // Example: 1280x1024 gives 1.25, below 1.77, so items are centred; 1920x1080 gives about
        // 1.78 and keeps the prefab's own alignment.
        if(ratio < WIDESCREEN_ASPECT_RATIO)
        {
            _content.GetComponent<GridLayoutGroup>().childAlignment = TextAnchor.UpperCenter;
        }
    }

    private void OnTabAchiveClick()
    {
        // Handlers and built items from an earlier click are removed before the handlers are added
        // again, so each click leaves exactly one subscription.
        OnDestroy();
        RestEvents.Instance.GetListOfCampaignsResponseAction += OnGetListOfCampaignsResponse;
        RestEvents.Instance.getCategoryTreeResponseAction += OnGetShopCategoriesDone;

        ScreenController.Instance.ShowLoader();
        RestController.Instance.GetShopCategoryTree();
    }

    private void OnTabAccesToEmailsClick()
    {
        // Leaving for the other tab drops the response handlers and clears the built items.
        OnDestroy();
    }

    private void OnDestroy()
    {
        RestEvents.Instance.GetListOfCampaignsResponseAction -= OnGetListOfCampaignsResponse;
        RestEvents.Instance.getCategoryTreeResponseAction -= OnGetShopCategoriesDone;

        DestroyAllCampaigns();
    }

    private void DestroyAllCampaigns()
    {
        // Destroy takes effect at the end of the frame, so the destroyed children are still under
        // _content until then.
        foreach (Transform child in _content.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        // Clearing the cached subcategories here keeps a second click from adding the tree to the
        // list twice.
        _listOfGategories.Clear();
    }

    private void OnGetShopCategoriesDone(GetCategoriesTreeResponse listOfItems)
    {
        // The nested loops flatten every category's subcategories into one list; a subcategory
        // listed under two categories is added twice.
        var categoryValues = listOfItems.data.categoryValues;
        foreach (KeyValuePair<string, GetCategoriesTreeResponse.Category> item in categoryValues)
        {
            var subcategories = item.Value.subCategoryList;
            foreach (GetCategoriesTreeResponse.SubCategory subcategory in subcategories)
            {
                _listOfGategories.Add(subcategory);
            }
        }

        // The campaign list is requested only after the tree is stored, so the thumbnail lookup in
        // CreateListOfCampaigns has data to search.
        RestController.Instance.GetListOfCampaigns(UserData.Instance.NewsletterSmsBuildingType);
    }

    private void OnGetListOfCampaignsResponse(GetListOfCampaignsResponse response)
    {
        CreateListOfCampaigns(response);
    }

    private void CreateListOfCampaigns(GetListOfCampaignsResponse response)
    {
        List<GetListOfCampaignsResponse.Campaigns> campaigns = response.data.campaigns;
        // Only statuses 3, 10 and 20 are shown; campaigns with any other status are dropped before
        // items are built.
        campaigns = campaigns.Where(item => (item.status == STATUS_TO_BE_SENT || item.status == STATUS_SENT || item.status == STATUS_SENDING_ERROR)).ToList();

        int index = 0;
        foreach (GetListOfCampaignsResponse.Campaigns campaignData in campaigns)
        {
            // The first subcategory with the same category id gives the thumbnail; with no match
            // an empty string is passed as the icon url.
            List<string> categories = _listOfGategories.Where(item => (item.category_id == campaignData.categoryId)).Select(item => item.thumbnail).ToList();

            GameObject archiveItem = InitItemPrefab();
            IArchiveItem archiveItemComponent = archiveItem.GetComponent<IArchiveItem>();
            // Pre-increment makes the first item number 1.
            archiveItemComponent.InitItem(++index, campaignData, (categories.Count > 0) ? categories[0] : string.Empty);
        }

        if (IsThisSmsBuilding())
        {
            StartCoroutine(RefreshGridOnNextFrame());
        }
        else
        {
            StartCoroutine(HideLoaderAfterDelay());
        }
    }

    private GameObject InitItemPrefab()
    {
        // SetParent keeps the world transform, so the offsets, scale and z position are reset next
        // to fit the item into the grid.
        GameObject prefab = Instantiate(_archiveItem, Vector3.zero, Quaternion.identity);
        prefab.transform.SetParent(_content.transform);

        RectTransform itemRt = prefab.GetComponent<RectTransform>();
        itemRt.offsetMax = Vector2.zero;
        itemRt.offsetMin = Vector2.zero;
        itemRt.localScale = Vector3.one;
        itemRt.localPosition = new Vector3(itemRt.localPosition.x, itemRt.localPosition.y, 0.0f);
        // The width is left to the prefab and the height is fixed at 410.
        itemRt.sizeDelta = new Vector2(itemRt.sizeDelta.x, ARCHIVE_ITEM_HEIGHT);

        return prefab;
    }

    private bool IsThisSmsBuilding()
    {
        return UserData.Instance.NewsletterSmsBuildingType.Equals("sms");
    }

    private IEnumerator RefreshGridOnNextFrame()
    {
        if (IsThisSmsBuilding())
        {
            // The y position 0 moves the content back to its top anchor.
            _contentSms.anchoredPosition = new Vector2(_contentSms.anchorMax.x, 0);
        }

        // Switching to preferred size for one frame lets the layout compute the new height of the
        // grid, after which the fitter is released.
        _contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        yield return null;
        _contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;

        StartCoroutine(HideLoaderAfterDelay());
    }

    private IEnumerator HideLoaderAfterDelay()
    {
        yield return new WaitForSeconds(0.5f);
        ScreenController.Instance.HideLoader();
    }

}
