/*
 * Shows the products already loaded by NewsletterAddCollectionPopup and keeps each product's
 * isSelected flag in step with that popup's ListOfProductsId set, which holds the picks between
 * this panel and the campaign. Start reads the limit and the category name from the two popups,
 * marks the products already in the set, sets the counter, sizes the scroll view and only then
 * shows the popup. GetListOfProducts, IsUserCanSelectProduct and SetProductSelectState are the
 * public calls for reading the list, asking whether the limit allows one more pick, and recording
 * a change, which also redraws the counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Content of NewsletterListOfProductsToSelectPopup: the campaign collection's products (already
/// loaded into NewsletterAddCollectionPopup.TotalListOfProducts) as NewsletterProductToSelectItem
/// rows. The player picks up to the building level's product limit; the picks go to
/// NewsletterAddCollectionPopup.ListOfProductsId, which the campaign sends.
/// </summary>
public class NewsletterListOfProductsToSelectPanel : MonoBehaviour
{
    [SerializeField]
    private LoopVerticalScrollRect _loopVerticalScrollRect;

    [SerializeField]
    private Text _categoryNameText;

    [SerializeField]
    private Text _numberOfSelectedText;

    private List<GetProductPreviewResponse.ProductStuff> _listOfProducts = new List<GetProductPreviewResponse.ProductStuff>();

    private int _maxProductsToSelect;

    /// <summary>
    /// Set in Awake, so Instance is null before any panel has woken, and the panel that woke last
    /// wins.
    /// </summary>
    private static NewsletterListOfProductsToSelectPanel _instance;

    public static NewsletterListOfProductsToSelectPanel Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Start runs after the popup's OnStartPopup, so the bundle is there.
    /// </summary>
    private void Start()
    {
        NewsletterAddCollectionPopup collectionPopup = NewsletterAddCollectionPopup.Instance;
        _maxProductsToSelect = collectionPopup.MarketingItemData.GetValueInt("newsletter_add_collection_number_of_products_bundle_key");
        _categoryNameText.text = NewsletterListOfProductsToSelectPopup.Instance.CategoryBundle.GetValueStr("newsletter_product_category_name_bundle_key");

        // The list is a reference type, so this shares the popup's own list, and the isSelected
        // changes below are made on the popup's product objects.
        _listOfProducts = collectionPopup.TotalListOfProducts;
        foreach (GetProductPreviewResponse.ProductStuff product in _listOfProducts)
        {
            // IDs are strings here but ints in the set; int.Parse throws FormatException on an ID
            // that is not a whole number, and an ID of "42" is marked only if the set holds 42.
            product.isSelected = collectionPopup.ListOfProductsId.Contains(int.Parse(product.ID));
        }
        UpdateNumberOfSelected();

        _loopVerticalScrollRect.totalCount = _listOfProducts.Count;
        // totalCount alone does not redraw; RefreshCells rebuilds the visible rows against the new
        // count.
        _loopVerticalScrollRect.RefreshCells();
        NewsletterListOfProductsToSelectPopup.Instance.ShowPopup();
    }

    public List<GetProductPreviewResponse.ProductStuff> GetListOfProducts()
    {
        return _listOfProducts;
    }

    public bool IsUserCanSelectProduct()
    {
        // A strict less-than: with a limit of 5 and 5 picks this is false, and with a limit of 0
        // it is always false.
        return NewsletterAddCollectionPopup.Instance.ListOfProductsId.Count < _maxProductsToSelect;
    }

    public void SetProductSelectState(string productId, bool isSelected)
    {
        // An ID not in the list changes neither the flag nor the set nor the counter.
        GetProductPreviewResponse.ProductStuff product = _listOfProducts.Find(item => item.ID.Equals(productId));
        if (product == null)
        {
            return;
        }
        product.isSelected = isSelected;

        HashSet<int> selectedIds = NewsletterAddCollectionPopup.Instance.ListOfProductsId;
        if (isSelected)
        {
            // The limit is not checked here; IsUserCanSelectProduct is that check. HashSet.Add
            // ignores an ID that is already there, so selecting twice counts once.
            selectedIds.Add(int.Parse(productId));
        }
        else
        {
            selectedIds.Remove(int.Parse(productId));
        }
        UpdateNumberOfSelected();
    }

    private void UpdateNumberOfSelected()
    {
        // Shows picks against the limit, for example "3 / 5".
        _numberOfSelectedText.text = NewsletterAddCollectionPopup.Instance.ListOfProductsId.Count + " / " + _maxProductsToSelect;
    }
}
