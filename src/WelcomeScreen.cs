/*
 * Entry screen that starts registration or opens login. While enabled, it listens for
 * anonymous-token and login responses and saves the returned token. Each enable requests the
 * welcome tutorial. The start button checks for a saved email: with none it opens the registration
 * steps, and otherwise it opens the map screen directly.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using static KellyAnimation;

public class WelcomeScreen : BaseScreen
{
    void OnEnable()
    {
        RestEvents.Instance.anonymousTokenResponseAction += GetAnonymousTokenResponse;
        RestEvents.Instance.loginResponseAction += LoginResponse;
        
        // Requested on every enable, so returning to this screen asks for the tutorial again.
        TutorialController.Instance.ShowRegistrationTuturial(ScriptLocalization.registration_tutorial_welcome, State.Hello, "welcome");
    }

    void OnDisable()
    {
        RestEvents.Instance.anonymousTokenResponseAction -= GetAnonymousTokenResponse;
        RestEvents.Instance.loginResponseAction -= LoginResponse;
    }

    public override void OnStartScreen(Bundle bundle)
    {
        base.OnStartScreen(bundle);
    }

    public override void OnHideScreen()
    {
        base.OnHideScreen();
    }

    public void ShowRegistrationScreen()
    {
        Debug.Log("Email " + PlayerPrefsHelper.GetEmail());
        // A saved email counts as an existing account; LoginFormScreen saves it after a successful
        // login with a token.
        if (string.IsNullOrEmpty(PlayerPrefsHelper.GetEmail()))
        {
            AppsFlyerController.Instance.TrackLetsStartClick();

            ScreenController.Instance.ShowScreen("RegistrationStepsScreen");
        }
        else
        {
            ScreenController.Instance.ShowScreen("MapScreen");
        }
    }

    public void OnLoginClick()
    {
        AppsFlyerController.Instance.TrackLoginClick();
        
        ScreenController.Instance.ShowScreenOver("LoginFormScreen");
    }

    public void OnGetCategoryListResponse(CategoryListResponse response)
    {
        ScreenController.Instance.HideLoader();

        // The list is stored in UserData before the registration screen opens, so it is already
        // there when that screen starts.
        UserData.Instance.categoriesServerList = response;
        ScreenController.Instance.ShowScreen("RegistrationStepsScreen");
    }

    public void GetAnonymousTokenResponse(AnonymousTokenResponse response)
    {
        Debug.Log("response: " + response.status);
        // ResponseHandler raises this only for an OK status, so data.user is set.
        PlayerPrefsHelper.SaveToken(response.data.user.access_token);
        PlayerPrefsHelper.SaveUserId(response.data.user.user_id);
    }

    public void LoginResponse(LoginResponse response)
    {
        ScreenController.Instance.HideLoader(); 

        Debug.Log("response: " + response.status);
        PlayerPrefsHelper.SaveToken(response.data.user.access_token);
    }
}
