/*
 * Hosts a two-step popup, a store name view and then a logo editor view, switched by hiding and
 * showing widgets and buttons. It takes the shop from the bundle and moves to the logo view when
 * the name widget reports the name ready or renamed. There it builds one InitialShop that the font
 * controller, font chooser and clipart preview all edit. Save stays disabled until a logo image is
 * shown, then sends that object and closes on success.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeStoreNameAndLogoPopup : BasePopup
{
    [SerializeField] private Button nextButton;
    [SerializeField] private Button backButton;
    [SerializeField] private Button saveButton;
    [SerializeField] private Button closeButton;
    [SerializeField] private CanvasGroup nextButtonCanvasGroup;
    [SerializeField] private ChangeStoreNameWidget storeNameWidget;
    [SerializeField] private GameObject logoEditorWidget;
    [SerializeField] private ChangeFontController changeFontController;
    [SerializeField] private ChangeChooseFontWidget changeChooseFontWidget;
    [SerializeField] private Text titleTextLocalize;

    private ViewType currentView;
    private GetShopResponse.Shop shop;
    private InitialShop logoShopData;

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);

        // The shop is read under a fixed bundle key; a value of another type becomes null through
        // the as cast.
        InitShopData(bundle.GetValueObject("store_building_change_shop_data_key") as GetShopResponse.Shop);
        SetNameView();
        // Enabled only by LogoReady, which the preview controller raises whenever it sets a
        // preview image.
        saveButton.interactable = false;
    }

    void OnEnable()
    {
        ChangeStoreNameAndLogoEvents.OnChangeNameComplete += ChangeNameComplete;
        ChangeStoreNameAndLogoEvents.OnChangeNameError += ChangeNameError;
        ChangeStoreNameAndLogoEvents.OnChangeNameReady += ChangeNameReady;
        ChangeStoreNameAndLogoEvents.OnLogoReady += LogoReady;
    }

    void OnDisable()
    {
        ChangeStoreNameAndLogoEvents.OnChangeNameComplete -= ChangeNameComplete;
        ChangeStoreNameAndLogoEvents.OnChangeNameError -= ChangeNameError;
        ChangeStoreNameAndLogoEvents.OnChangeNameReady -= ChangeNameReady;
        ChangeStoreNameAndLogoEvents.OnLogoReady -= LogoReady;
    }

    private void LogoReady()
    {
        saveButton.interactable = true;
    }

    private void ChangeNameError()
    {
        SetNameView();
    }

    private void ChangeNameComplete(GetShopResponse response)
    {
        // Keeps the renamed shop so the logo view and any return to the name view use the new
        // name.
        shop = response.data.shop;
        SetLogoView();
    }

    private void ChangeNameReady()
    {
        SetLogoView();
    }

    private void InitShopData(GetShopResponse.Shop shopResponse)
    {
        shop = shopResponse;
    }

    private enum ViewType
    {
        None,
        Name,
        ConfirmName,
        Logo
    }

    private void SetNameView()
    {
        currentView = ViewType.Name;
        nextButton.gameObject.SetActive(true);
        backButton.gameObject.SetActive(true);
        closeButton.gameObject.SetActive(false);
        saveButton.gameObject.SetActive(false);
        nextButtonCanvasGroup.interactable = true;
        nextButtonCanvasGroup.alpha = 1;
        storeNameWidget.gameObject.SetActive(true);
        logoEditorWidget.SetActive(false);
        titleTextLocalize.text = I2.Loc.ScriptLocalization.title_store_change_store_name;
        storeNameWidget.Init(shop);
    }

    private void SetLogoView()
    {
        currentView = ViewType.Logo;
        nextButton.gameObject.SetActive(false);
        backButton.gameObject.SetActive(true);
        closeButton.gameObject.SetActive(true);
        saveButton.gameObject.SetActive(true);
        storeNameWidget.gameObject.SetActive(false);
        logoEditorWidget.SetActive(true);
        titleTextLocalize.text = I2.Loc.ScriptLocalization.title_store_change_store_logo;
        // Rebuilt on every entry: body color is reset to "ffffff" instead of the shop's stored
        // color, while stroke, font and clipart fields come from the shop.
        logoShopData = new InitialShop
        {
            Name = shop.name,
            FontName = shop.font_name,
            FontColorHex = "ffffff",
            IsFontStrokeUsed = shop.is_font_stroke_used,
            FontStrokeColorHex = shop.font_stroke_color_hex as string,
            FontStrokeSize = shop.font_stroke_size,
            LogoContentItemId = shop.logo_content_item_id as string,
            theme_wp_id = shop.theme_wp_id
        };
        // All three receivers share this one instance, so their edits accumulate into what
        // OnSaveButtonPressed sends.
        changeFontController.Init(logoShopData);
        changeChooseFontWidget.Init(logoShopData);
        ChangeLogoPreViewController.Instance.shopData = logoShopData;
    }

    private void OnUpdateShopResponse(GetShopResponse response)
    {
        ScreenController.Instance.HideLoader();
        // The loader is hidden either way, but the popup only closes and shows the two-second
        // toast on success; on failure it stays open.
        if (response.IsStatusOk())
        {
            ScreenController.Instance.HideCurrentPopup(true);
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.Get("button_store_change_logo_and_name_changed"), SFErrorType.warning, 2f);
        }
    }

    public void OnSaveButtonPressed()
    {
        // Does nothing until the logo view has been shown once, since only SetLogoView creates
        // logoShopData.
        if (logoShopData != null)
        {
            ScreenController.Instance.ShowLoader();
            RestController.Instance.UpdateShopRequest(logoShopData, OnUpdateShopResponse);
            LoadingAssetBundleController.Instance.ClearList();
        }
    }

    public void OnCloseButtonPressed()
    {
        ScreenController.Instance.HideCurrentPopup(true);
        Environment.Instance.FakeClickOnBuilding(BuildingType.SHOP);
        LoadingAssetBundleController.Instance.ClearList();
    }

    public void OnBackButtonPressed()
    {
        // Back from the logo view returns to the name step; from any other view it behaves like
        // close.
        if (currentView == ViewType.Logo)
        {
            SetNameView();
        }
        else
        {
            OnCloseButtonPressed();
        }
    }

    public void OnNextButtonPressed()
    {
        // Goes to the logo view with the current shop, without running the name widget's checks.
        SetLogoView();
    }
}
