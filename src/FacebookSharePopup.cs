using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Preview of a product post on Facebook (the profile or the page park): the product's picture
/// and description; Post asks for the product's share link, which ShareHelper then posts.
/// </summary>
public class FacebookSharePopup : BasePopup
{
    public RawImage productImage;

    public Text descriptionText;

    public Button postButton;

    private string productId;

    public override void OnStartPopup(Bundle bundle)
    {
        isInnerPopup = true;
        base.OnStartPopup(bundle);
        if (bundle != null && bundle.IsContainKey("share_facebook_product_id_bundle_key"))
        {
            productImage.texture = bundle.GetValueObject("share_facebook_texture_bundle_key") as Texture;
            descriptionText.text = bundle.GetValueStr("share_facebook_descritpion_bundle_key");
            productId = bundle.GetValueStr("share_facebook_product_id_bundle_key");
        }
    }

    public RectTransform GetPostButtonRt()
    {
        return postButton.image.rectTransform;
    }

    /// <summary>
    /// The share goes to the network MarketingActionsStuffPopup was opened for.
    /// </summary>
    public void OnPostClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
        MarketingActionsStuffPopup.Instance.ShareProduct(productId);
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }
}
