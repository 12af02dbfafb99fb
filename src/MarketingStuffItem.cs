/*
 * Shows one product from the marketing list with a shortened name, a price and a downloaded image,
 * and starts sharing it. ScrollCellIndex fills a cell from the popup's product list by index. When
 * the last loaded product is shown, it also asks the popup for more. OnShareClick either opens the
 * Facebook share popup or lets the popup share the product directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarketingStuffItem : MonoBehaviour
{
    public RawImage iconImage;
    public Text descritpionText;
    public Text priceText;

    public Button shareButtonRt;

    private String Id;
    private GetProductPreviewResponse.ProductStuff productStuff;
    private int idx;
    private WWW www;

    private string imUrl;

    private string shareUrl;

    public void InitItem(GetProductPreviewResponse.ProductStuff productStuff, string shareUrl)
    {
        this.shareUrl = shareUrl;
        // A cell can be filled again with another product. Stopping running coroutines keeps an
        // earlier image download from finishing after the new product is set.
        StopAllCoroutines();

        iconImage.texture = null;
        this.productStuff = productStuff;

        // Names over 32 characters keep their first 32 and gain "...", so a 40-character name
        // shows 35 characters.
        if (productStuff.name.Length > 32)
        {
            descritpionText.text = productStuff.name.Substring(0, 32) + "...";
        }
        else
        {
            descritpionText.text = productStuff.name;
        }

        priceText.text = "$" + productStuff.price;
        imUrl = productStuff.image;
        LoadImageByURL(productStuff.image);
    }

    private void ScrollCellIndex(int idx)
    {
        // Only the cell at index 0, and only while the popup has no first item registered, hands
        // its share button and OnShareClick to the popup and advances the tutorial steps.
        if (idx == 0 && MarketingActionsStuffPopup.Instance.firstItemRt == null)
        {
            MarketingActionsStuffPopup.Instance.firstItemRt = shareButtonRt.image.rectTransform;
            MarketingActionsStuffPopup.Instance.FirstItemExecutionAction = OnShareClick;

            TutorialController.Instance.TrySwitchStepForCurrentScenario("socialmedia_api_", 9);
            TutorialController.Instance.TrySwitchStepForCurrentScenario("socialmedia_not_api_", 9);

            TutorialController.Instance.TrySwitchStepForCurrentScenario("facebook_park_", 11);
        }

        this.idx = idx;

        InitItem(MarketingActionsStuffPopup.Instance.GetStuffList()[idx], MarketingActionsStuffPopup.Instance.GetShareUrl());

        // Reaching the last loaded index triggers paging. For example, with 200 products loaded,
        // showing index 199 calls LoadMore.
        if ((MarketingActionsStuffPopup.Instance.GetStuffList().Count - 1) == idx)
        {
            MarketingActionsStuffPopup.Instance.LoadMore();
        }
    }

    public void LoadImageByURL(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            StartCoroutine(LoadIconImageCoroutine(url));
        }
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        iconImage.texture = www.texture;
        DestroyImmediate(www.texture);
        www.Dispose();
        Resources.UnloadUnusedAssets();
    }

    public int GetIndex()
    {
        return this.idx;
    }

    public void OnShareClick()
    {

        SocialNetworkType networkType = MarketingActionsStuffPopup.Instance.GetNetworkType();
        // Facebook and the Facebook park page go through FacebookSharePopup with the shown image,
        // the shortened text and the product ID. Every other network shares by ID through the
        // popup.
        if (networkType == SocialNetworkType.facebook || networkType == SocialNetworkType.facebook_page_park)
        {
            Bundle bundle = new Bundle();
            bundle.AddKey("share_facebook_network_type_bundle_key", networkType);
            bundle.AddKey("share_facebook_texture_bundle_key", iconImage.texture);
            bundle.AddKey("share_facebook_descritpion_bundle_key", descritpionText.text);
            bundle.AddKey("share_facebook_product_id_bundle_key", productStuff.ID);
            ScreenController.Instance.ShowPopupOnMapOver("FacebookSharePopup", bundle);
        }
        else
        {
            Debug.Log("networkType: " + networkType);
            MarketingActionsStuffPopup.Instance.ShareProduct(productStuff.ID);
        }
    }
}
