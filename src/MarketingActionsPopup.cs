/*
 * Fills the popup from its bundle: the social name goes to the header, and it and the network type
 * go on to productScrollRect. The store's category tree is parsed from JSON and passed through the
 * response handler, and its first category's collections become the rows.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marketing actions of a social tower: share the whole store (through
/// MapEvents.shareWebSiteAction, which SocialMediaBuldingPopup answers) or pick one of the
/// store's collections, whose products then open in MarketingActionsStuffPopup.
/// </summary>
public class MarketingActionsPopup : BasePopup
{
    public MarketingProductScrollRect productScrollRect;

    public Text socialNameText;

    public override void OnStartPopup(Bundle bundle)
    {
        isInnerPopup = true;
        base.OnStartPopup(bundle);
        // Without the tree key nothing here is set, so the header and rows keep whatever they held
        // before.
        if (bundle != null && bundle.IsContainKey("store_building_categories_tree_bundle_key"))
        {
            string socialName = bundle.GetValueStr("marketing_social_name_bundle_key");
            SocialNetworkType networkType = (SocialNetworkType)bundle.GetValueObject("marketing_social_type_bundle_key");
            socialNameText.text = socialName;

            GetCategoriesTreeResponse categoriesTree = JsonConvert.DeserializeObject<GetCategoriesTreeResponse>(bundle.GetValueStr("store_building_categories_tree_bundle_key"));
            categoriesTree = RestController.Instance.responseHandler.ParseCategoryTree(categoriesTree);

            List<GetCategoriesTreeResponse.SubCategory> subCategories = new List<GetCategoriesTreeResponse.SubCategory>();
            // A tree with no first category, or one with no sub-category list, gives an empty
            // list, so the scroll rect gets no rows instead of a null.
            if (categoriesTree.data.firestCategory != null && categoriesTree.data.firestCategory.subCategoryList != null)
            {
                subCategories = categoriesTree.data.firestCategory.subCategoryList;
            }
            productScrollRect.InitCategoryItems(subCategories, socialName, networkType);
        }
    }

    public void OnShareWebSiteClick()
    {
        MapEvents.Instance.OnShareWebSite();
    }

    public void OnClosePopup()
    {
        // The scroll rect's rows are removed on close, before the popup hides.
        productScrollRect.ClearGameObjectsList();
        ScreenController.Instance.HideCurrentPopup(true);
    }
}
