/*
 * Lets the user pick a website design template. It loads category, shop and reference-book data in
 * parallel and fills a carousel of theme items. It then tracks which theme is chosen and, on save,
 * stores the chosen item's texture in UserData and sends a shop update. The start loader hides
 * once every item reports its image loaded, and the save loader hides when the update response
 * arrives. Click and choose events stay subscribed from Start to OnDestroy; update and image-load
 * events are subscribed only while enabled.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class DesignTemplateWidget : MonoBehaviour
{

    public DesignPreviewPanel designPreviewPanel;
    public DesignScrollRect designScrollRect;
    private int loadImagesCount;
    private string wp_theme_id;

    public Button saveButton;

    /// <summary>
    /// The bundle argument is not read.
    /// </summary>
    public void InitWidget(Bundle bundle)
    {
        ScreenController.Instance.ShowLoader();
        List<RefBookEnum> refBookList = new List<RefBookEnum>();
        refBookList.Add(RefBookEnum.clipart);
        refBookList.Add(RefBookEnum.themes_wp);

        var getCategoryRequest = UniRx.ObservableWWW.Get(URLHelper.GetShopCategoryUrl(), URLHelper.GetDefaultAuthoriazationHeaders());
        var getShopRequest = UniRx.ObservableWWW.Get(URLHelper.GetShopURL(), URLHelper.GetDefaultAuthoriazationHeaders());
        var getCliparts = UniRx.ObservableWWW.Post(URLHelper.GetRefBookURL(), URLHelper.GetRefBookBody(refBookList), URLHelper.GetDefaultAuthoriazationHeadersPost());
        // WhenAll waits for all three requests and delivers their bodies in the order they are
        // passed: xs[0] is the categories, xs[1] the shop and xs[2] the reference books.
        // ObserveOnMainThread keeps the UI calls on Unity's main thread.
        var source = UniRx.Observable.WhenAll(getCategoryRequest, getShopRequest, getCliparts);
        source.ObserveOnMainThread().Subscribe(
            (xs) =>
            {

                Debug.Log(xs[0]);
                Debug.Log(xs[1]);
                Debug.Log(xs[2]);

                // Deserialization and carousel setup happen only when the shared response handler
                // reports no error in the three bodies.
                if (!RestController.Instance.GetResponseHandler().HasError(xs))
                {
                    GetCategoriesTreeResponse categoryTreeResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCategoriesTreeResponse>(xs[0]);
                    categoryTreeResponse = RestController.Instance.responseHandler.ParseCategoryTree(categoryTreeResponse);
                    GetShopResponse getShopResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<GetShopResponse>(xs[1]);
                    BaseRefBookResponse refBooksResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<BaseRefBookResponse>(xs[2]);
                    designScrollRect.InitCarousel(refBooksResponse.data.refbooks.themes_wp, categoryTreeResponse.data.firestCategory.category_id, getShopResponse.data.shop.theme_wp_id,850, 530);
                }
            },
             (ex) =>
             {
                 ScreenController.Instance.HideLoader();
                 ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning);
             }
             );
    }


    /// <summary>
    /// If several items report chosen, the last one in list order wins; if none does, designTexture
    /// keeps its previous value. The update sends UserData's initialShopData, and
    /// OnUpdateShopResponse later hides the loader.
    /// </summary>
    public void UpdateShopDesign()
    {
        for (int i = 0; i < designScrollRect.GetDesingItems().Count; i++)
        {
            DesignItem designItem = designScrollRect.GetDesingItems()[i];
            if (designItem.IsChoosen())
            {
                UserData.Instance.designTexture = designItem.GetTexture();
            }
        }
        ScreenController.Instance.ShowLoader();
        RestController.Instance.UpdateShopRequest(UserData.Instance.initialShopData);
    }

    // Use this for initialization
    void Start()
    {
        RegistrationEvents.Instance.designItemClickEvent += OnItemClick;
        RegistrationEvents.Instance.designItemChoosedEvent += OnDesignItemChoosen;
    }

    private void OnDestroy()
    {
        RegistrationEvents.Instance.designItemClickEvent -= OnItemClick;
        RegistrationEvents.Instance.designItemChoosedEvent -= OnDesignItemChoosen;
    }

    private void OnEnable()
    {
        // Reset on each enable so the count of loaded images starts fresh for the carousel built
        // afterwards.
        loadImagesCount = 0;
        RestEvents.Instance.updateShopResponseAction += OnUpdateShopResponse;
        RegistrationEvents.Instance.designItemLoadFinishEvent += OnDesignImageLoadFinish;

    }

    private void OnDisable()
    {
        RestEvents.Instance.updateShopResponseAction -= OnUpdateShopResponse;
        RegistrationEvents.Instance.designItemLoadFinishEvent -= OnDesignImageLoadFinish;
    }

    public void OnUpdateShopResponse(GetShopResponse response)
    {

        // The final domain name is preferred; the temporary one is used only when the final one is
        // null or empty.
        if (!String.IsNullOrEmpty(response.data.shop.final_domain_name))
        {
            UserData.Instance.domainName = response.data.shop.final_domain_name;
        }
        else
        {
            UserData.Instance.domainName = response.data.shop.temp_domain_name;
        }

        ScreenController.Instance.HideLoader();
    }
    public void OnItemClick(BaseRefBookResponse.ThemesWp theme, Texture texture, bool isChoosen)
    {
        Bundle bundle = new Bundle();
        bundle.AddKey("design_wp_theme_bundle_key", theme);
        bundle.AddKey("design_texture_bundle_key", texture);
        bundle.AddKey("design_chosen_bundle_key", isChoosen);
        ScreenController.Instance.ShowPopupOnMapOver("DesignTemplatePreviewPopup", bundle);
    }

    public void OnPreviewCloseClick()
    {
        designPreviewPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Any choose event, including an unchoose, makes the save button interactable. The chosen
    /// theme id is kept for GetWpThemeId, or set to null when the event unchooses.
    /// </summary>
    public void OnDesignItemChoosen(BaseRefBookResponse.ThemesWp theme, bool isChoosen)
    {
        if (!this.saveButton.interactable)
        {
            this.saveButton.interactable = true;
        }
        if (isChoosen)
        {
            wp_theme_id = theme.id;
        }
        else
        {
            wp_theme_id = null;
        }
        DiselectAllAndSelectChoosed(theme, isChoosen);
    }

    /// <summary>
    /// First clears every item, then marks as chosen only the items whose theme id equals the given
    /// one, and only when isChoosen is true. An unchoose therefore leaves nothing selected.
    /// </summary>
    private void DiselectAllAndSelectChoosed(BaseRefBookResponse.ThemesWp theme, bool isChoosen)
    {
        for (int i = 0; i < designScrollRect.GetDesingItems().Count; i++)
        {
            designScrollRect.GetDesingItems()[i].SetChoosen(false);
        }

        for (int i = 0; i < designScrollRect.GetDesingItems().Count; i++)
        {
            if (theme.id.Equals(designScrollRect.GetDesingItems()[i].GetTheme().id) && isChoosen)
            {
                designScrollRect.GetDesingItems()[i].SetChoosen(true);
            }
        }

    }

    /// <summary>
    /// Hides the loader when the number of finished image loads equals the item count exactly; with
    /// 6 items it hides on the sixth event.
    /// </summary>
    public void OnDesignImageLoadFinish()
    {
        loadImagesCount++;
        if (designScrollRect.GetDesingItems().Count == loadImagesCount)
        {
            ScreenController.Instance.HideLoader();
        }
    }

    public string GetWpThemeId()
    {
        return wp_theme_id;
    }
}
