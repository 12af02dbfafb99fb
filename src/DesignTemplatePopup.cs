using UnityEngine;

/// <summary>
/// The template designs building: the store's design carousel (DesignTemplateWidget) over the
/// current shop. The shop arrives through RestEvents.getShopResponseAction (the building's tap
/// asks for it) and becomes the shop data that Save sends with the chosen theme.
/// </summary>
public class DesignTemplatePopup : BasePopup
{
    public DesignTemplateWidget designTemplateWidget;

    private void OnEnable()
    {
        RestEvents.Instance.getShopResponseAction += OnGetShopResponse;
    }

    private void OnDisable()
    {
        RestEvents.Instance.getShopResponseAction -= OnGetShopResponse;
    }

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        RestController.Instance.GameWorkdTrackAction(106.ToString(), "game_internal_visit");
        designTemplateWidget.InitWidget(bundle);
    }

    public override void OnOpenAnimationEnd()
    {
        base.OnOpenAnimationEnd();
        TutorialController.Instance.ShowTutorialById("template_designs_");
    }

    private void OnGetShopResponse(GetShopResponse response)
    {
        if (!response.IsStatusOk())
        {
            return;
        }
        GetShopResponse.Shop shop = response.data.shop;
        UserData.Instance.initialShopData = new InitialShop
        {
            Name = shop.name,
            FontName = shop.font_name,
            FontColorHex = shop.font_color_hex as string,
            IsFontStrokeUsed = shop.is_font_stroke_used,
            FontStrokeColorHex = shop.font_stroke_color_hex as string,
            FontStrokeSize = shop.font_stroke_size,
            LogoContentItemId = shop.logo_content_item_id == null ? null : shop.logo_content_item_id.ToString(),
            theme_wp_id = shop.theme_wp_id
        };
    }

    /// <summary>
    /// A design was chosen or unchosen: the shop data takes the widget's current theme.
    /// </summary>
    public void Operate()
    {
        if (UserData.Instance.initialShopData != null)
        {
            UserData.Instance.initialShopData.theme_wp_id = designTemplateWidget.GetWpThemeId();
        }
    }

    public void OnSaveClick()
    {
        designTemplateWidget.UpdateShopDesign();
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
        EconomyController.Instance.RefreshUserBalanceFromServer(null);
    }
}
