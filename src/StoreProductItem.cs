/*
 * Shows one collection already in the store: its name, the kept-versus-total item count, its
 * margin and its thumbnail. Tapping it reports the subcategory to StoreBuildingPopup, shows the
 * loader and asks RestController for the product preview of this category id.
 */
using Newtonsoft.Json;
using UniRx;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreProductItem : MonoBehaviour
{
	public RawImage iconImage;
	public Text titleTxt;
	public Text itemCountTxt;
    public Text marginTxt;

	private string id;
	private GetCategoriesTreeResponse.SubCategory subCategory;

    public void InitItem(GetCategoriesTreeResponse.SubCategory subCategory)
    {
        this.subCategory = subCategory;

        titleTxt.text = subCategory.name;

        // items_total arrives as text, and if it fails to parse the total is 0. With "40" and 5
        // excluded, the label reads "35/40" followed by the localized suffix.
        int totalCount = 0;
        int.TryParse(subCategory.items_total, out totalCount);
        int currentcount = totalCount - subCategory.excluded_products_count;

        itemCountTxt.text = currentcount + "/" + subCategory.items_total + " " + I2.Loc.ScriptLocalization.title_marketing_actions_list_of_items_items_count;
        SetMarginText();

        id = subCategory.category_id.ToString();

        if (subCategory != null && subCategory.thumbnail != null)
        {
            StartCoroutine(LoadIconImageCoroutine(subCategory.thumbnail));
        }
    }

    void OnEnable()
    {
        if (subCategory != null && subCategory.thumbnail != null)
        {
            StartCoroutine(LoadIconImageCoroutine(subCategory.thumbnail));
        }
    }

    public void OnItemClick()
    {
        // The popup learns of the subcategory before the request starts.
        StoreBuildingPopup.Instance.OnSubCategoryClicked(subCategory);

        ScreenController.Instance.ShowLoader();
        RestController.Instance.GetProductPreviewRequest(id, 0, 9999, "-");
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        var www = new WWW(url);
        yield return www;
        {
            if (www.error == null)
            {
                iconImage.texture = www.texture;
                
                DestroyImmediate(www.texture);
                www.Dispose();
                Resources.UnloadUnusedAssets();
            }
        }
    }

    /// <summary>
    /// Refreshes only the margin text. The title and count keep their old values.
    /// </summary>
    public void SetSubcategory(GetCategoriesTreeResponse.SubCategory subCategory)
    {
        this.subCategory = subCategory;
        SetMarginText();
    }

    /// <summary>
    /// The coefficient becomes a percent change rounded to one decimal: 1.25 gives 25, and 0.9
    /// gives -10.
    /// </summary>
    private void SetMarginText()
    {
        float marginality_coof = subCategory.marginality_coof;

        float value = marginality_coof * 100 - 100;
        float value2 = (float)System.Math.Round(value, 1);

        marginTxt.text = value2 + "% " + I2.Loc.ScriptLocalization.title_store_margin_collection;
    }

    public GetCategoriesTreeResponse.SubCategory GetSubcategory()
	{
		return subCategory;
	}
}
