using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown on the map right after registration, while the new store is being set up: it shows the
/// chosen design, then loads the map (MapScreen.GetMapUserData) and hands over to
/// YourStoreReadyPopup.
/// </summary>
public class StoreInProcessPopup : BasePopup
{
    public RawImage designImage;

    public float buildTime = 3f;

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        if (UserData.Instance.designTexture != null)
        {
            designImage.texture = UserData.Instance.designTexture;
        }
        StartCoroutine(BuildStore());
    }

    private IEnumerator BuildStore()
    {
        yield return new WaitForSeconds(buildTime);
        MapScreen.Instance.GetMapUserData();
        ScreenController.Instance.HideCurrentPopup(false);
        ScreenController.Instance.ShowPopupOnMapOver("YourStoreReadyPopup");
    }
}
