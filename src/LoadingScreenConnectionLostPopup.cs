/*
 * Reload rechecks connectivity and shows the LoadingScreen screen only once a connection is found;
 * otherwise the popup stays.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenConnectionLostPopup : BasePopup
{

    public void OnReloadClick()
    {
        InternetConnectionChecker.Instance.CheckInternetConnection(hasConnection =>
        {
            if (hasConnection)
            {
                ScreenController.Instance.ShowScreen("LoadingScreen");
            }
        });
    }
}
