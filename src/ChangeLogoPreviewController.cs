/*
 * Runs the horizontal clipart picker of the logo editor. It reads the clipart list from UserData,
 * sizes a LoopHorizontalScrollRect to it, and marks one visible ChangeLogoPreviewItem as selected.
 * That item is either the child near the content's middle, shifted by scroll direction, or the one
 * with a given index. Each selection updates the counter text and, through the item, the big
 * preview image. Next and back either step the selection near the list ends or scroll by one
 * item's share; a static Instance lets items call back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeLogoPreViewController : MonoBehaviour
{
    /// <summary>
    /// Static, so the choose-icon event is sent at most once per run, across every instance of this
    /// controller.
    /// </summary>
    private static bool _needToSendIconAnalytics = true;
    public Image previewImage;
    public List<Sprite> iconsList;
    public Sprite enableItemBg;
    public Sprite disableItemBg;
    public Text iconsCounterText;
    public LoopHorizontalScrollRect loopHorizontalScrollRect;
    public RectTransform scrollContentRectTransform;

    private List<BaseRefBookResponse.Clipart> clipart;
    private int currentPosistion;
    private List<ChangeLogoPreviewItem> logoPreviewList;
    private int startLoadNumber;
    private bool isLeftDirection;
    private float xScrollPos;
    /// <summary>
    /// Items at each end of the list where next/back move the selection instead of scrolling;
    /// offsetIdxNext is the start-side count used by next.
    /// </summary>
    private int offsetIdx = 5;
    private int offsetIdxNext = 5;

    private static ChangeLogoPreViewController _instance;

    public InitialShop shopData;

    public static ChangeLogoPreViewController Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
        NameLogoEvents.logoPreviewItemChangedEvent += OnLogoItemChanged;
        xScrollPos = 0f;
    }

    void Start()
    {
        InitScrollList();
        NormalizeBigHeightScreen();
    }

    void OnDestroy()
    {
        NameLogoEvents.logoPreviewItemChangedEvent -= OnLogoItemChanged;
    }

    public void OnValueChanged(Vector2 vector)
    {
        // A decreasing x position is recorded as a leftward scroll, which CheckContentCount uses
        // to shift its pick.
        if (xScrollPos - vector.x > 0)
        {
            isLeftDirection = true;
        }
        else
        {
            isLeftDirection = false;
        }
        xScrollPos = vector.x;
    }

    private void InitScrollList()
    {
        clipart = UserData.Instance.refBookClipart;
        logoPreviewList = new List<ChangeLogoPreviewItem>();
        iconsList = new List<Sprite>();
        startLoadNumber = 0;
        SetIconsCountText(0, clipart.Count);
        loopHorizontalScrollRect.totalCount = clipart.Count;
    }

    public void CheckContentCount()
    {
        // With 11 children the pick is child 5, or child 2 while scrolling left.
        int currentCenterIdx = scrollContentRectTransform.childCount / 2;
        if (isLeftDirection)
        {
            currentCenterIdx -= 3;
        }

        // Every cell is cleared first so only the chosen child stays selected; selecting it
        // updates the preview if its icon has loaded.
        foreach (RectTransform rectTransform in scrollContentRectTransform)
        {
            rectTransform.gameObject.GetComponent<ChangeLogoPreviewItem>().SetItemSelected(false, disableItemBg);
        }
        ChangeLogoPreviewItem currentPreviewItem = scrollContentRectTransform.GetChild(currentCenterIdx).gameObject.GetComponent<ChangeLogoPreviewItem>();
        currentPreviewItem.SetItemSelected(true, enableItemBg);
        SetIconsCountText(currentPreviewItem.GetIndex(), clipart.Count);
    }

    //index == content_list_item_id
    public void SelectByIndex(int index)
    {
        foreach (RectTransform rectTransform in scrollContentRectTransform)
        {
            ChangeLogoPreviewItem curItem = rectTransform.gameObject.GetComponent<ChangeLogoPreviewItem>();
            // Compares each cell's index with the given one; if no visible cell has it, every cell
            // ends up deselected.
            if (curItem.GetIndex() != index)
            {
                curItem.SetItemSelected(false, disableItemBg);
            }
            else
            {
                curItem.SetItemSelected(true, enableItemBg);
                SetIconsCountText(curItem.GetIndex(), clipart.Count);
            }
        }
    }

    public List<BaseRefBookResponse.Clipart> GetCliparts()
    {
        return clipart;
    }

    public void OnNextLogoImg()
    {
        float currentRectTransformNormalizedPosition = loopHorizontalScrollRect.horizontalNormalizedPosition;
        int idx = GetSelectedItemIndex();
        // For 20 cliparts, indices 15 to 19 step forward without scrolling and stop at the last
        // item, indices below offsetIdxNext also step, and anything else scrolls by 1/20 = 0.05.
        if (idx >= clipart.Count - offsetIdx && idx < clipart.Count)
        {
            int nextIdx = idx + 1;
            if (nextIdx < clipart.Count)
            {
                SelectByIndex(nextIdx);
            }
        }
        else if (idx >= 0 && idx < offsetIdxNext)
        {
            int nextIdx = idx + 1;
            SelectByIndex(nextIdx);
        }
        else
        {
            loopHorizontalScrollRect.horizontalNormalizedPosition = currentRectTransformNormalizedPosition + 1.0f / clipart.Count;
        }
    }

    public void OnBackLogoImg()
    {
        float currentRectTransformNormalizedPosition = loopHorizontalScrollRect.horizontalNormalizedPosition;
        int idx = GetSelectedItemIndex();
        // At indices 1 to 4 back selects the previous item and scrolls, near the end it only
        // selects, and in the middle it only scrolls; index 0 does nothing.
        if (idx > 0 && idx < offsetIdx)
        {
            int nextIdx = idx - 1;
            SelectByIndex(nextIdx);
            loopHorizontalScrollRect.horizontalNormalizedPosition = currentRectTransformNormalizedPosition - 1.0f / clipart.Count;
        }
        else if (idx >= clipart.Count - offsetIdx && idx < clipart.Count)
        {
            int nextIdx = idx - 1;
            SelectByIndex(nextIdx);
        }
        else if (idx >= offsetIdx && idx <= clipart.Count - offsetIdx)
        {
            loopHorizontalScrollRect.horizontalNormalizedPosition = currentRectTransformNormalizedPosition - 1.0f / clipart.Count;
        }
    }

    //return content_list_item_id
    private int GetSelectedItemIndex()
    {
        // Defaults to 0 when no cell is selected; if several are, the last child in order wins.
        int result = 0;
        foreach (RectTransform rectTransform in scrollContentRectTransform)
        {
            ChangeLogoPreviewItem curItem = rectTransform.gameObject.GetComponent<ChangeLogoPreviewItem>();
            if (curItem.IsSelected())
            {
                result = curItem.GetIndex();
            }
        }
        return result;
    }

    public void SetPreviewImg(Sprite sprite)
    {
        SendChooseIconAnalytics();
        previewImage.sprite = sprite;
        ChangeStoreNameAndLogoEvents.LogoReady();
    }

    private void SendChooseIconAnalytics()
    {
        // Skips the first image shown into an empty preview, so only a later change is reported.
        if (_needToSendIconAnalytics && previewImage.sprite != null)
        {
            AppsFlyerController.Instance.TrackChooseIcon();
            _needToSendIconAnalytics = false;
        }
    }

    public void OnLogoItemChanged(int item)
    {
        // Walks logoPreviewList, which InitScrollList creates empty, and reads iconsList at the
        // same positions, so iconsList needs at least as many entries.
        currentPosistion = item;
        for (int i = 0; i < logoPreviewList.Count; i++)
        {
            if (i == item)
            {
                logoPreviewList[i].SetItem(enableItemBg, iconsList[i]);
                logoPreviewList[i].SetUserData();
                previewImage.sprite = iconsList[i];
                SetIconsCountText(i, clipart.Count);
            }
            else
            {
                logoPreviewList[i].SetItem(disableItemBg, iconsList[i]);
            }
        }
    }

    public void SetIconsCountText(int item, int allItemsCount)
    {
        // Shown 1-based: item 0 of 12 reads "1", the localized word, then "12".
        int item1 = item + 1;
        iconsCounterText.text = item1 + " " + I2.Loc.ScriptLocalization.logo_editor_of_font_count_text + " " + allItemsCount;
    }

    private void NormalizeBigHeightScreen()
    {
        // A width-to-height ratio below 1.35, such as 4:3 at 1.33 or any portrait screen, lowers
        // offsetIdxNext to 4; 16:9 at 1.78 keeps 5.
        if ((float)Screen.width / Screen.height < 1.35f)
        {
            offsetIdxNext = 4;
        }
    }
}
