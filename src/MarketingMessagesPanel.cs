/*
 * Lists SMS and email marketing templates. Start caches components, centres the grid on screens
 * narrower than the widescreen ratio, and requests templates for the user's building type. The
 * response handler, subscribed only while enabled, creates one numbered item per template. A
 * coroutine then makes the content size fitter resize the grid over one frame and shows the SMS
 * newsletter popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MarketingMessagesPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject _marketingMessageItem;

    private RectTransform _marketingMessageGrid;

    private ContentSizeFitter _contentSizeFitter;

    /// <summary>
    /// This is a width-to-height threshold. At 1920x1080 the ratio is about 1.78, so the grid keeps
    /// its inspector alignment, while 1024x768 gives about 1.33 and switches to upper centre.
    /// </summary>
    private const float WIDESCREEN_ASPECT_RATIO = 1.77f;

    private void OnEnable()
    {
        RestEvents.Instance.GetTemplatesEmailsSmsResponseAction += OnGetTemplatesEmailsSmsDone;
    }

    private void OnDisable()
    {
        RestEvents.Instance.GetTemplatesEmailsSmsResponseAction -= OnGetTemplatesEmailsSmsDone;
    }

    private void Start()
    {
        CacheComponents();
        AlignGridDependingOnAspectRatio();
        GetTemplatesFromServer();
    }

    private void CacheComponents()
    {
        _marketingMessageGrid = GetComponent<RectTransform>();
        _contentSizeFitter = GetComponent<ContentSizeFitter>();
    }

    private void AlignGridDependingOnAspectRatio()
    {
        // Both sides are cast to float to avoid integer division, which would give 1 for
        // 1920/1080.
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        if(aspectRatio < WIDESCREEN_ASPECT_RATIO)
        {
            GridLayoutGroup gridLayoutGroup = GetComponent<GridLayoutGroup>();
            gridLayoutGroup.childAlignment = TextAnchor.UpperCenter;
        }
    }

    private void GetTemplatesFromServer()
    {
        RestController.Instance.GetTemplatesEmailsSmsRequest(UserData.Instance.NewsletterSmsBuildingType);
    }

    private void OnGetTemplatesEmailsSmsDone(GetTemplatesEmailsSmsResponse listTemplates)
    {
        CreateMarketingMessageList(listTemplates);
    }

    private void CreateMarketingMessageList(GetTemplatesEmailsSmsResponse listTemplates)
    {
        // idx counts from 0 and is passed to each item, which shows it as a 1-based number.
        int idx = 0;
        // With no templates nothing is created, but the refresh still runs, so the popup is shown
        // either way.
        if(listTemplates.data.templates.Count > 0)
        {
            foreach(GetTemplatesEmailsSmsResponse.Templates item in listTemplates.data.templates)
            {
                GameObject marketingItemPrefab = InitItemPrefab();
                // Items are reached through the IMarketingMessageItem interface, so the prefab may
                // carry any component that implements it.
                IMarketingMessageItem marketingMessageItem = marketingItemPrefab.GetComponent<IMarketingMessageItem>();
                marketingMessageItem.InitItem(item, idx);
                idx++;
            }
        }
        StartCoroutine(RefreshGridOnNextFrame());
    }

    private GameObject InitItemPrefab()
    {
        GameObject itemObj = Instantiate(_marketingMessageItem, Vector3.zero, Quaternion.identity);
        itemObj.transform.SetParent(transform);

        RectTransform rtForItem = itemObj.GetComponent<RectTransform>();
        rtForItem.offsetMax = Vector2.zero;
        rtForItem.offsetMin = Vector2.zero;
        rtForItem.localScale = Vector3.one;
        rtForItem.localPosition = new Vector3(rtForItem.localPosition.x, rtForItem.localPosition.y, 0f);

        return itemObj;
    }

    private IEnumerator RefreshGridOnNextFrame()
    {
        // This is the same one-frame MinSize toggle used for the collection list, so the fitter
        // sizes the grid to its new children before the rebuild.
        _contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.MinSize;

        yield return null;

        _contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;

        LayoutRebuilder.MarkLayoutForRebuild(_marketingMessageGrid);

        NewsletterSmsPopup.Instance.ShowPopup();
    }
}
