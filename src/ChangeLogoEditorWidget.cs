/*
 * Sends the user's stored shop data as an update request and shows a loader; the loader is hidden
 * when RestEvents raises updateShopResponseAction, which the widget hears only while enabled.
 */
using UnityEngine;

public class ChangeLogoEditorWidget : MonoBehaviour
{
    void OnEnable()
    {
        RestEvents.Instance.updateShopResponseAction += UpdateShopResposne;
    }

    void OnDisable()
    {
        RestEvents.Instance.updateShopResponseAction -= UpdateShopResposne;
    }

    public void UpdateShop()
    {
        ScreenController.Instance.ShowLoader();
        RestController.Instance.UpdateShopRequest(UserData.Instance.initialShopData, null);
    }

    public void UpdateShopResposne(GetShopResponse shopResposne)
    {
        ScreenController.Instance.HideLoader();
    }
}
