using UnityEngine;

/// <summary>
/// One store design shown large over the template designs popup: DesignTemplateWidget opens it
/// with the theme, its picture and whether it is the chosen one, and DesignPreviewPanel shows it.
/// </summary>
public class DesignTemplatePreviewPopup : BasePopup
{
    public DesignPreviewPanel designPreviewPanel;

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        designPreviewPanel.ShowDetail((BaseRefBookResponse.ThemesWp)bundle.GetValueObject("design_wp_theme_bundle_key"),
            (Texture)bundle.GetValueObject("design_texture_bundle_key"), bundle.GetValueBool("design_chosen_bundle_key"));
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }
}
