/*
 * Lets the user request a password reset. The email field can be prefilled from the start bundle,
 * the input is checked before anything is sent, and a success toast appears when RestEvents
 * reports the reset response. The response handler is attached in OnEnable and removed in
 * OnDisable, so it only runs while the screen is active.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ForgotPasswordScreen : BaseScreen
{
    public InputField emailInputField;

    public override void OnStartScreen(Bundle bundle)
    {
        base.OnStartScreen(bundle);

        // The email is read only when the bundle has this key; otherwise the field keeps whatever
        // text it already had.
        if (bundle != null && bundle.IsContainKey("login_to_forgot_email_bundle_key"))
        {
            emailInputField.text = bundle.GetValueStr("login_to_forgot_email_bundle_key");
        }
    }

    public override void OnHideScreen()
    {
        base.OnHideScreen();
    }

    private void OnEnable()
    {
        RestEvents.Instance.resetPasswordResponseAction += OnResetPasswordResponse;
    }

    private void OnDisable()
    {
        RestEvents.Instance.resetPasswordResponseAction -= OnResetPasswordResponse;
    }

    /// <summary>
    /// Shows the success toast for any response raised through this action; the response contents
    /// are not read.
    /// </summary>
    private void OnResetPasswordResponse(BaseResponse baseResponse)
    {
        ScreenController.Instance.toast.ShowToast(ScriptLocalization.recovery_passwrod_success_message,
                                                            SFErrorType.info, 2f);
    }

    public void OnBackClick()
    {
        ScreenController.Instance.HideCurrentScreen();
    }

    public void OnSendResetPasswordClick()
    {
        // Empty input gets a warning toast, and a non-empty address that fails IsValidEmail gets
        // an error toast; only an address that passes both checks reaches RestController.
        if (emailInputField.text.Equals(string.Empty))
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.popup_login_empty_email_or_password_field,
                                                            SFErrorType.warning, 2f);
        }
        else if (!StringFormatHelper.IsValidEmail(emailInputField.text))
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.popup_login_incorrect_email_or_password,
                                                            SFErrorType.error, 2f);
        }
        else
        {
            RestController.Instance.ResetPasswordRequest(emailInputField.text);
        }
    }
}
