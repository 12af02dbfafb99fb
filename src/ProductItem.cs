/*
 * One category tile in the product selection grid. InitPorductItem shows the name and a
 * chosen-of-total product count and loads the thumbnail, leaving the download to OnEnable when the
 * tile is not yet enabled. Toggling updates the label and reports the new chosen total to
 * RegistrationEvents. The first choice made by the user across all tiles sends one tracking event.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ProductItem : MonoBehaviour
{
    public Image iconImage;
    public Text titleText;
    public Text countItemsText;
    public Toggle chooseToggle;
    public Text toggleLable;
    public GameObject overlay;

    private int number;
    private bool isChoosen;
    /// <summary>
    /// Set by SetToggleEnable so that a choice made from code is not tracked;
    /// SendChooseProductAnalytics resets it after every selection.
    /// </summary>
    private bool _isProgrammaticallyClick = false;

    private CategoryListResponse.Category category;
    /// <summary>
    /// Static, so it is shared by every ProductItem: once any tile sends the product-choice event,
    /// no tile sends it again.
    /// </summary>
    private static bool _needToSendProductAnalytics = true;
    
    private bool isNeedRefreshUI = false;
    /// <summary>
    /// Stays false until OnEnable runs; coroutines cannot start on an inactive object, so
    /// InitPorductItem leaves the download to OnEnable until then.
    /// </summary>
    private bool isEnable = false;

    public void InitPorductItem(CategoryListResponse.Category category)
    {
        this.category = category;
        isNeedRefreshUI = true;
        
        titleText.text = category.name;
        // Example: 40 items with 15 excluded shows 25/40.
        var countProducts = category.items_total - category.excluded_products_count;
        countItemsText.text = countProducts + "/" + category.items_total + " " + ScriptLocalization.title_store_items;
        
        if (isEnable && !string.IsNullOrEmpty(category.thumbnail))
        {
            StartCoroutine(LoadIconImageCoroutine(category.thumbnail));
        }
    }

    public void SetToggleClickable(bool isEnable)
    {
        // Only unchecked toggles are locked or unlocked; a chosen item keeps its current
        // interactable state.
        if (!chooseToggle.isOn)
        {
            chooseToggle.interactable = isEnable;
        }
    }

    public void SetToggleEnable(bool isOn)
    {
        _isProgrammaticallyClick = isOn;
        chooseToggle.isOn = isOn;
    }

    public void SetItemEnable(bool isEnable)
    {
        if (isEnable)
        {
            overlay.SetActive(false);
        }
        else
        {
            overlay.SetActive(true);
        }
    }

    public void OnToggleChanged(bool isEnable)
    {
        if (isEnable)
        {
            toggleLable.text = ScriptLocalization.button_choose_products_chosen;
            isChoosen = true;
            // The total sent is the grid's current count adjusted by one for this tile.
            RegistrationEvents.Instance.ProductChoosenItems(ProductsGridPanel.Instance.GetCurrentChoosenCount() + 1);
            SendChooseProductAnalytics();
        }
        else
        {
            toggleLable.text = ScriptLocalization.button_choose_products_choose;
            isChoosen = false;
            RegistrationEvents.Instance.ProductChoosenItems(ProductsGridPanel.Instance.GetCurrentChoosenCount() - 1);
        }
    }

    private void SendChooseProductAnalytics()
    {
        if (_needToSendProductAnalytics && !_isProgrammaticallyClick)
        {
            AppsFlyerController.Instance.TrackChooseProductsClick(titleText.text);
            _needToSendProductAnalytics = false;
        }
        _isProgrammaticallyClick = false;
    }

    public void OnItemClick()
    {
        RegistrationEvents.Instance.OnStoreProductItemClick(category, isChoosen);
    }

    void OnEnable()
    {
        isEnable = true;
        if (isNeedRefreshUI && !string.IsNullOrEmpty(category.thumbnail))
        {
            StartCoroutine(LoadIconImageCoroutine(category.thumbnail));
            isNeedRefreshUI = false;
        }
        else
        {
            isEnable = true;
        }
    }

    void OnDisable()
    {
        // Stops any unfinished thumbnail download when the tile is disabled.
        StopAllCoroutines();
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
			iconImage.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));

            DestroyImmediate(www.texture);
            www.Dispose();

            // Memory clean
            Resources.UnloadUnusedAssets();
        }
    }

    public bool IsChoosen()
    {
        return isChoosen;
    }

    public CategoryListResponse.Category GetCategory()
    {
        return category;
    }

    public void UpdateCountText(int selectedCount)
    {
        // The selection is stored as an excluded count: 40 items with 12 selected gives 28
        // excluded, and the label reads 12/40.
        category.excluded_products_count = category.items_total - selectedCount;
        var countProducts = category.items_total - category.excluded_products_count;
        countItemsText.text = countProducts + "/" + category.items_total + " " + ScriptLocalization.title_store_items;
    }
}
