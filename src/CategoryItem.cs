/*
 * Displays one category row in a list. InitCategoryItem stores the category and row height and
 * fills both title labels. SetItemChoosed switches the row between its chosen and default look.
 * OnItemClick sends analytics and passes the row's index, chosen state, category and current icon
 * sprite to CategoryWidget. The thumbnail icon is fetched from category.thumbnail by a coroutine:
 * SetItemChoosed starts it while the object is enabled, and after data has been set the
 * isNeedRefreshUI flag makes the next OnEnable start it. OnDisable stops any download still
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CategoryItem : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    private const string CHOOSED_ITEM_BG_PATH = "Images/CategoryItem/Rounded-Rectangle-1-copy-6";
    private const string NOT_CHOOSED_ITEM_BG_PATH = "Images/CategoryItem/Rounded-Rectangle-1-copy-61";

    public Text title;
    public Text selectedTitle;
    public Image backgroundImg;
    public Image choosedImg;
    public Image circleImg;
    public Image iconImg;

    private bool isChoosed;
    private int itemNumber;
    /// <summary>
    /// Set by SetDataToUI so that the next OnEnable loads the thumbnail once; OnEnable clears it
    /// after starting the load.
    /// </summary>
    private bool isNeedRefreshUI = false;
    private float height;
    /// <summary>
    /// Tracks whether the object is active, because Unity cannot start a coroutine on an inactive
    /// object; SetItemChoosed starts the icon load only while this is true.
    /// </summary>
    private bool isEnable = false;
    private CategoryListResponse.Category category;
    private string defaultColorHex = "#00349C";
    private string choosedColorHex = "#FFFFFF";

    void Start()
    {
    }
    
    public void InitCategoryItem(CategoryListResponse.Category category, float height)
    {
        this.height = height;
        this.category = category;
        // InitCategoryItem must run before SetItemChoosed or OnEnable, since both read category.
        SetDataToUI();
    }

    public void SetDataToUI()
    {
        isNeedRefreshUI = true;
        title.text = category.name.ToUpper();
        selectedTitle.text = category.name.ToUpper();
    }

    public void OnItemClick()
    {
        AppsFlyerController.Instance.TrackCategoryDetailClick(category.name);
        CategoryWidget.Instance.OpenCategoryDetail(itemNumber, isChoosed, category, iconImg.sprite);
    }

    public void SetItemChoosed(bool isChoosed)
    {
        this.isChoosed = isChoosed;
        title.gameObject.SetActive(!isChoosed);
        selectedTitle.gameObject.SetActive(isChoosed);
        Sprite bgImg;
        Color hexColor;

        if (isChoosed)
        {
            bgImg = Resources.Load<Sprite>(CHOOSED_ITEM_BG_PATH);
            choosedImg.gameObject.SetActive(true);
            ColorUtility.TryParseHtmlString(choosedColorHex, out hexColor);
        }
        else
        {
            bgImg = Resources.Load<Sprite>(NOT_CHOOSED_ITEM_BG_PATH);
            choosedImg.gameObject.SetActive(false);
            ColorUtility.TryParseHtmlString(defaultColorHex, out hexColor);
        }
        backgroundImg.sprite = bgImg;
        title.color = hexColor;
        // The width is fixed at 705, and the height is the value given to InitCategoryItem;
        // without that call the height stays 0.
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(705f, height);
        if (isEnable)
        {
            LoadImageByURL(category.thumbnail);
        }
    }

    public bool IsItemChoosed()
    {
        return isChoosed;
    }

    /// <summary>
    /// Sets the index passed to CategoryWidget on click; it stays 0 if this is never called.
    /// </summary>
    public void SetItemNumberTest(int number)
    {
        itemNumber = number;
    }

    public void LoadImageByURL(string url)
    {

        if (!string.IsNullOrEmpty(url))
        {
            StartCoroutine(LoadIconImageCoroutine(url));
        }
    }

    private void OnEnable()
    {
        isEnable = true;
        if (isNeedRefreshUI)
        {
            LoadImageByURL(category.thumbnail);
            isNeedRefreshUI = false;
        }
    }

    private void OnDisable()
    {
        isEnable = false;
        StopAllCoroutines();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    private IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // The sprite rect is width-1 by height-1 pixels with its pivot at the bottom-left corner,
        // e.g. a 256x256 download gives a 255x255 sprite, and SetNativeSize then sizes the image
        // to it.
        iconImg.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width - 1, www.texture.height - 1), new Vector2(0, 0));
        iconImg.SetNativeSize();
        // After the sprite is assigned, the texture read through www is destroyed, the request is
        // released and Unity is asked to unload assets that are no longer referenced.
        DestroyImmediate(www.texture);
        www.Dispose();
        Resources.UnloadUnusedAssets();
        
    }
}
