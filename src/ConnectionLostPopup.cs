/*
 * Popup shown when the connection is lost. Reload rechecks the connection and closes the popup
 * only when a connection is found; otherwise it stays open.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectionLostPopup : BasePopup
{
    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
    }

    public void OnReloadClick()
    {
        InternetConnectionChecker.Instance.CheckInternetConnection(hasConnection =>
        {
            if (hasConnection)
            {
                ScreenController.Instance.HideCurrentPopup(true);
            }
        });
    }
}
