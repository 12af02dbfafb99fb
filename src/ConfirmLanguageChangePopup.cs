/*
 * Confirms a language switch picked in the language list. On Yes it saves the name to player prefs
 * and makes it the current I2 language at once. It then looks up a matching entry in the stored
 * language reference list and sends that entry's id in a user-info update. The reply arrives on
 * the shared update event while the popup is enabled. A success reloads tutorial user data through
 * the map screen, and a failure goes to the shared error handler.
 */
using UnityEngine;


public class ConfirmLanguageChangePopup : BasePopup
{
    private string languageName;

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        if (bundle != null)
        {
            languageName = bundle.GetValueStr("change_language_name_key");
        }
    }

    private void OnEnable()
    {
        RestEvents.Instance.updateUserInfoAction += UpdateUserInfo;
    }

    private void OnDisable()
    {
        RestEvents.Instance.updateUserInfoAction -= UpdateUserInfo;
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }
    public void OnCancelClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }
    public void OnYesClick()
    {
        ScreenController.Instance.ShowLoader();

        PlayerPrefsHelper.SaveLanguage(languageName);
        I2.Loc.LocalizationManager.CurrentLanguage = languageName;

        var list = PlayerPrefsHelper.GetLanguageRefbook();
        var hasLang = false;
        foreach (var lang in list)
        {
            // This is a case-insensitive substring match; only the first reference entry whose name
            // contains the chosen name sends an update request.
            if (lang.name.IndexOf(languageName, System.StringComparison.OrdinalIgnoreCase) != -1)
            {
                hasLang = true;
                UserInfoRequest request = new UserInfoRequest();
                request.language_id = lang.id.ToString();
                RestController.Instance.UpdateUserInfoRequest(request);
                break;
            }
        }

        // If no entry matched, no request was sent and no reply will hide the loader, so it is
        // hidden here. The local language change still stays in effect.
        if(!hasLang)
        {
            ScreenController.Instance.HideLoader();
        }
    }

    private void UpdateUserInfo(BaseResponse response)
    {
        ScreenController.Instance.HideLoader();
        if (response.IsStatusOk())
        {
            MapScreen.Instance.GetTutorialUserData(false);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(response);
        }

        // Three popups are closed in either case. When this popup is reached from the settings
        // popup through the language list, those three are this confirmation, the language list
        // and the settings popup.
        ScreenController.Instance.HideCurrentPopup();
        ScreenController.Instance.HideCurrentPopup();
        ScreenController.Instance.HideCurrentPopup();
    }
}
