/*
 * Email-and-password login screen. Each start clears both fields and puts the social widget in
 * login mode. OnLoginClick validates the input, shows the loader and sends the request. The answer
 * arrives through RestEvents.Instance.loginResponseAction, which this screen handles only while
 * enabled. Success saves the token and typed email and opens the map screen, and any other status
 * goes to the shared response handler.
 */
using System.Collections.Generic;
using Facebook.Unity;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class LoginFormScreen : BaseScreen
{
    public InputField emailInputField;
    public InputField passwordInputField;
    public SocialMediaWidget socialMediaWidget;

    public void InitWidget()
    {
        socialMediaWidget.InitLoginType(SocialMediaWidget.LoginType.LOGIN);

        emailInputField.text = string.Empty;
        passwordInputField.text = string.Empty;
    }

    void OnEnable()
    {
        // The handler is paired with the removal in OnDisable, so enabling the screen again does
        // not add a second handler.
        RestEvents.Instance.loginResponseAction += OnLoginResponse;
    }

    void OnDisable()
    {
        RestEvents.Instance.loginResponseAction -= OnLoginResponse;
    }

    public override void OnStartScreen(Bundle bundle)
    {
        base.OnStartScreen(bundle);

        InitWidget();
    }

    public override void OnHideScreen()
    {
        base.OnHideScreen();
    }

    public void OnLoginClick()
    {
        if (CheckInputFields())
        {
            ScreenController.Instance.ShowLoader();

            RestController.Instance.LoginRequest(emailInputField.text, passwordInputField.text);
        }
    }

    public void OnForgotPassClick()
    {
        var taskBundle = new Bundle();
        // The email is passed to the forgot-password screen only when it is non-empty and well
        // formed; otherwise that screen gets an empty bundle.
        if (!emailInputField.text.Equals(string.Empty) && StringFormatHelper.IsValidEmail(emailInputField.text))
        {
            taskBundle.AddKey("login_to_forgot_email_bundle_key", emailInputField.text);
        }
        ScreenController.Instance.ShowScreenOver("ForgotPasswordScreen", taskBundle);
    }
    
    public void OnBackClick()
    {
        ScreenController.Instance.HideCurrentScreen();
    }

    /// <summary>
    /// Checks stop at the first failure and show one toast: an empty email or password gives a
    /// warning, and a malformed email gives an error.
    /// </summary>
    bool CheckInputFields()
    {
        if (emailInputField.text.Equals(string.Empty))
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.login_email_and_pass_must_fill_err_txt, SFErrorType.warning);
            return false;
        }

        if (!StringFormatHelper.IsValidEmail(emailInputField.text))
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.login_email_format_incorrect_err_txt, SFErrorType.error);
            return false;
        }

        if (passwordInputField.text.Equals(string.Empty))
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.login_email_and_pass_must_fill_err_txt,
                                                             SFErrorType.warning);
            return false;
        }
        return true;
    }

    public void OnLoginResponse(LoginResponse resposne)
    {
        ScreenController.Instance.HideLoader();

        if (resposne.IsStatusOk())
        {
            // Token and email are saved only for a non-empty token, but the map screen opens
            // either way. The email is read from the field when the response arrives.
            if (!string.IsNullOrEmpty(resposne.data.user.access_token))
            {
                PlayerPrefsHelper.SaveToken(resposne.data.user.access_token);
                PlayerPrefsHelper.SaveEmail(emailInputField.text);
            }

            ScreenController.Instance.ShowScreen("MapScreen");
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(resposne);
        }
    }

    public void LogLoginEvent(string user_email)
    {
        var parameters = new Dictionary<string, object>();
        parameters["user_email"] = user_email;
        FB.LogAppEvent("jalvidor_login", parameters: parameters);
    }
}
