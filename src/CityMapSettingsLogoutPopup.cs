/// <summary>
/// Confirmation popup for logout: confirming hands off to the map screen's logout, and cancelling
/// only closes this popup.
/// </summary>
public class CityMapSettingsLogoutPopup : BasePopup
{
    #region UnityMethods
    public void OnLogoutClick()
    {
        MapScreen.Instance.OnLogoutClick();
    }

    public void OnCancelClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }
    #endregion
}
