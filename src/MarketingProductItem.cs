/*
 * Displays one marketing subcategory as a card with its name, a visible-item count and a
 * downloaded thumbnail, and opens the product list popup when tapped. InitItem stores the
 * subcategory and social target and fills the texts, and OnEnable then starts the icon download. A
 * click hides the current popup and requests product previews. The reply runs through
 * ParseProductPreviewListResponse into OnProductPreviewListResponse, which packs everything into a
 * Bundle for MarketingActionsStuffPopup. The request id is only set in InitItem, so InitItem must
 * run before OnItemClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using static GetCategoriesTreeResponse;

public class MarketingProductItem : MonoBehaviour
{
    public Image iconImage;
    public Text titleTxt;
    public Text itemCountTxt;

    private String id;
    private SubCategory subCategory;

    private string socialName;
    private SocialNetworkType networkType;

    public void InitItem(SubCategory subCategory, string socialName, SocialNetworkType networkType)
    {
        this.subCategory = subCategory;
        this.networkType = networkType;
        this.socialName = socialName;

        titleTxt.text = subCategory.name;

        var itemsTotal = 0;
        // If items_total is not a whole number, TryParse leaves itemsTotal at 0. Example: "12"
        // with 2 excluded products shows 10, while an unparsable value with 2 excluded shows -2.
        int.TryParse(subCategory.items_total, out itemsTotal);

        var itemCount = itemsTotal - subCategory.excluded_products_count;

        itemCountTxt.text = itemCount + " " + ScriptLocalization.title_marketing_actions_list_of_items_items_count;

        id = subCategory.category_id.ToString();
    }

    void OnEnable()
    {
        // Nothing is loaded when the card is enabled before InitItem or SetSubcategory has given
        // it a subcategory. A thumbnail set later is only fetched on the next enable.
        if (subCategory != null && subCategory.thumbnail != null)
        {
            StartCoroutine(LoadIconImageCoroutine(subCategory.thumbnail));
        }
    }

    public void OnItemClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
        ScreenController.Instance.ShowLoader();

        // Requests the first page of previews for this subcategory (arguments 0 and 200). Web errors
        // go to the shared handler; other errors are logged.
        ObservableWWW.Get(URLHelper.GetProductPreviewURL(id, 0, 200, "-"), headers: URLHelper.GetDefaultAuthoriazationHeaders()).Subscribe(
            x =>
            {
                ParseProductPreviewListResponse(x);
            },
            (ex) =>
            {
                ScreenController.Instance.HideLoader();
                var wwwError = ex as WWWErrorException;
                if (wwwError != null)
                    RestController.Instance.responseHandler.BaseResponseError(wwwError);
                else
                    Debug.LogException(ex);
            });
    }

    public void ParseProductPreviewListResponse(string response)
    {
        ScreenController.Instance.HideLoader();
        var message = JsonConvert.DeserializeObject<GetProductPreviewResponse>(response);

        // Only a status-ok reply is reduced by ExtractProductPreviewResponse before use. Any other
        // reply goes to the shared error handler, and no popup opens.
        if (message.IsStatusOk())
        {
            message =
                RestController.Instance.responseHandler
                            .ExtractProductPreviewResponse(message);
            OnProductPreviewListResponse(message);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(message);
        }
    }

    public void OnProductPreviewListResponse(GetProductPreviewResponse response)
    {
        ScreenController.Instance.HideLoader();

        Bundle bundle = new Bundle();

        var itemsTotal = 0;
        int.TryParse(subCategory.items_total, out itemsTotal);
        // The count is recomputed from the current subCategory, which SetSubcategory may have
        // replaced since InitItem, so it can differ from the number shown on the card.
        var itemCount = itemsTotal - subCategory.excluded_products_count;

        // The extracted response is serialized back to JSON for the popup. The title, id and count
        // are passed as strings, and the network type as the enum value.
        bundle.AddKey("store_building_stuff_list_bundle_key", JsonConvert.SerializeObject(response));
        bundle.AddKey("store_building_subcategory_title_bundle_key", titleTxt.text);
        bundle.AddKey("marketing_subcategory_id_bundle_key", id);
        bundle.AddKey("marketing_social_name_bundle_key", socialName);
        bundle.AddKey("marketing_social_type_bundle_key", networkType);
        bundle.AddKey("marketing_social_products_count_bundle_key", itemCount.ToString());

        ScreenController.Instance.ShowPopupOnMapOver("MarketingActionsStuffPopup", bundle);
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        // A failed download leaves the previous sprite in place. On success the sprite covers the
        // whole texture, with its pivot at the bottom-left corner.
        if (www.error == null)
        {
            iconImage.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
            DestroyImmediate(www.texture);
            www.Dispose();
            Resources.UnloadUnusedAssets();
        }
    }

    public void SetSubcategory(SubCategory subCategory)
    {
        this.subCategory = subCategory;
    }

    public SubCategory GetSubcategory()
    {
        return subCategory;
    }
}
