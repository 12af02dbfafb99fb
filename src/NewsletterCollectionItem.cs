/*
 * Shows one shop subcategory in the add-collection list: its name, the count of enabled products,
 * and a thumbnail downloaded by a coroutine. The icon texture's name at init time is kept as the
 * placeholder name, so OnEnable can tell an unloaded icon from a downloaded one and retry.
 * Clicking info opens the product list popup when the category has products. Clicking the item
 * shows the loader, enables the new-campaign panel and raises the create-campaign event.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NewsletterCollectionItem : MonoBehaviour
{
    [SerializeField]
    private RawImage _iconImage;

    [SerializeField]
    private Text _categoryNameText;

    [SerializeField]
    private Text _numberOfItemsText;

    private int _id;
    private string _totalItems;
    private string _iconUrl;
    private string _defaultPlaceholderName;

    private int totalCount;         // total products count in category
    private int enabledCount;       // products count in category ignoring disabled products

    public void InitItem(GetCategoriesTreeResponse.SubCategory subCategory)
    {
        _id = subCategory.category_id;
        _totalItems = subCategory.items_total;
        _iconUrl = subCategory.thumbnail;
        // This must be read before any download replaces the texture, otherwise a loaded icon's
        // name would be recorded as the placeholder.
        _defaultPlaceholderName = _iconImage.texture.name;
        _categoryNameText.text = subCategory.name;

        // calculate enambled products count in category
        int.TryParse(subCategory.items_total, out totalCount);
        // With items_total "12" and 3 excluded products this gives 9; an items_total that fails to
        // parse counts as 0.
        enabledCount = totalCount - subCategory.excluded_products_count;
        // _totalItems now holds the enabled count, which OnInfoClick uses both as its gate and as
        // the product count it passes on.
        _totalItems = enabledCount.ToString();
        _numberOfItemsText.text = enabledCount + " " + I2.Loc.ScriptLocalization.sms_details_select_category_items;

        if (!string.IsNullOrEmpty(subCategory.thumbnail))
        {
            StartCoroutine(LoadIconImageCoroutine());
        }
    }

    /// <summary>
    /// Re-download icon before first OnEnable call if icon load was interrupted or 
    /// download error for any reason. Downloaded icon has non default name, so
    /// it will be ignored in this method.
    /// </summary>
    private void OnEnable()
    {
        DonwloadAgainIconInCaseOfInterruption();
    }

    private void DonwloadAgainIconInCaseOfInterruption()
    {
        // OnEnable runs when the item is instantiated, before InitItem, and _iconUrl is still
        // empty then, so no download starts.
        if (!string.IsNullOrEmpty(_iconUrl) && _iconImage.texture.name.Equals(_defaultPlaceholderName))
        {
            StartCoroutine(LoadIconImageCoroutine());
        }
    }

    private IEnumerator LoadIconImageCoroutine()
    {
        using (WWW www = new WWW(_iconUrl))
        {
            yield return www;

            // On an error the placeholder stays, so the next OnEnable retries the download.
            if(string.IsNullOrEmpty(www.error))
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

    public void OnInfoClick()
    {
        // Categories with zero enabled products open nothing.
        if(int.Parse(_totalItems) > 0){
            NewsletterAddCollectionPopup.Instance.numberOfProducts = _totalItems;
            Bundle bundle = new Bundle();
            bundle.AddKey("newsletter_product_category_id_bundle_key", _id);
            bundle.AddKey("newsletter_product_category_name_bundle_key", _categoryNameText.text);
            ScreenController.Instance.ShowPopupOnMapOver("NewsletterListOfProductsPopup", bundle);
        }
    }

    public void OnItemClick()
    {
        ScreenController.Instance.ShowLoader();
        NewsletterAddCollectionPopup.Instance.OnActivateNewCampaignCreatedPanel(true);
        // Passes the displayed count text, including the localized suffix, rather than the raw
        // number.
        NewsletterSmsEvents.OnCreateNewCampaignClick(_id, _iconUrl, _categoryNameText.text, _numberOfItemsText.text);
    }

}
