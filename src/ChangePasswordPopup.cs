/*
 * Lets the user change the password. The new value must be at least three characters long and must
 * match its confirmation before a loader is shown and a user-info update carrying the old and new
 * passwords is sent. The reply arrives on the shared update event, which is subscribed only while
 * the popup is enabled. A success closes the popup, an error code for a wrong old password shows a
 * localized toast, other server errors show their own message, and a reply without an error object
 * goes to the shared handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePasswordPopup : BasePopup
{
    [SerializeField]
    private InputField oldPasswordInput;
    [SerializeField]
    private InputField newPasswordInput;
    [SerializeField]
    private InputField confirmPasswordInput;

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

    public void OnSaveClick()
    {
        string newpass = newPasswordInput.text;
        // Each failed check returns after its toast, so no request is sent. For example, "ab"
        // fails here, and "abc" against a confirmation of "abd" fails the next check.
        if (newpass.Length < 3)
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.Get("popup_settings_change_password_new_incorrect"), SFErrorType.error, 2f);
            return;
        }

        string confirm = confirmPasswordInput.text;
        if (newpass != confirm)
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.Get("popup_settings_change_password_new_not_match"), SFErrorType.error, 2f);
            return;
        }

        // UpdateUserInfo hides this loader when the reply arrives, whatever the outcome.
        ScreenController.Instance.ShowLoader();

        string old = oldPasswordInput.text;
        UserInfoRequest request = new UserInfoRequest();
        request.Password = newpass;
        request.OldPassword = old;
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
            if (response.error.code == 2063) //Old password incorrect
            {
                ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.Get("popup_settings_change_password_old_incorrect"), SFErrorType.error, 2f);
            }
            else
            {
                // Any other error code shows the server's own message text, as a warning rather
                // than an error.
                ScreenController.Instance.toast.ShowToast(response.error.message, SFErrorType.warning, 2f);
            }
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(response);
        }
    }
}
