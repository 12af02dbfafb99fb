/*
 * Collects a new email address and the current password, checks both locally, and sends them in
 * one user-info update request. The reply comes back through the shared update event, which this
 * popup listens to only while it is enabled. A success closes the popup, and any other reply goes
 * to the shared response error handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeEmailPopup : BasePopup
{
    [SerializeField]
    private InputField newEmailInput;
    [SerializeField]
    private InputField enterPasswordInput;

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup();
    }

    private void OnEnable()
    {
        // The same event is used by the other settings popups, so each one subscribes only while
        // enabled and unsubscribes in OnDisable.
        RestEvents.Instance.updateUserInfoAction += UpdateUserInfo;
    }

    private void OnDisable()
    {
        RestEvents.Instance.updateUserInfoAction -= UpdateUserInfo;
    }

    public void OnSaveClick()
    {
        string old = enterPasswordInput.text;
        // The password is checked before the email, so a short password together with a bad email
        // shows only the password warning.
        if (old.Length < 3)
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.Get("popup_settings_change_password_new_incorrect"), SFErrorType.warning, 2f);
            return;
        }

        string newemail = newEmailInput.text;
        if (!StringFormatHelper.IsValidEmail(newemail))
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.login_email_format_incorrect_err_txt, SFErrorType.error, 2f);
            return;
        }
        
        UserInfoRequest request = new UserInfoRequest();
        request.OldPassword = old;
        request.Password = old;
        request.email = newemail;
        RestController.Instance.UpdateUserInfoRequest(request);
    }

    private void UpdateUserInfo(BaseResponse response)
    {
        ScreenController.Instance.HideLoader();
        if (response.IsStatusOk())
        {
            ScreenController.Instance.HideCurrentPopup();
        }
        else if (response.error != null)
        {
            RestController.Instance.responseHandler.BaseResponseError(response);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(response);
        }
    }
}
