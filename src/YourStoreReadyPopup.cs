using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the new player that the store is ready, with its design and address. Closing it starts
/// the first-play tutorial, which waits while this popup is open.
/// </summary>
public class YourStoreReadyPopup : BasePopup
{
    public RawImage designImage;

    public Text domainText;

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        if (UserData.Instance.designTexture != null)
        {
            designImage.texture = UserData.Instance.designTexture;
        }
        domainText.text = UserData.Instance.domainName;
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
        MapScreen.Instance.GetTutorialUserData();
    }
}
