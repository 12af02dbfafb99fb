/*
 * Runs the final registration step: it collects email, user name and password, validates them and
 * sends a register-by-email request, optionally linked to a social account id. Social user-data
 * callbacks prefill the fields and store their account id while clearing the other two ids. The
 * register response saves the token and opens the map screen. Terms, friends and social-data
 * handlers are attached only between OnEnable and OnDisable, while the register response handler
 * stays attached from Start until the object is destroyed.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class FinalizeRegistrationWidget : MonoBehaviour, RegistrationWidgetsInterface
{
	public InputField emailInputField;
	public InputField userInputField;
	public InputField passwordInputField;
	public Image checkTermsOn;
	public SocialMediaWidget socialMediaWidget;
	public RectTransform termsCheckerRect;

	/// <summary>
	/// OnRegisterAndStartClick checks these ids in the order facebook, google, twitter and sends
	/// only the first non-null one.
	/// </summary>
	private string facebookUserId;
	private string googleUserId;
	private string twitterUserId;

	void Start ()
	{
		// Attached in Start and removed in OnDestroy rather than in OnEnable and OnDisable, so a
		// register response still reaches this widget while it is inactive.
		RestEvents.Instance.registerByEmailResponseAction += OnRegisterResponse;
	}

	void OnDestroy()
	{
		RestEvents.Instance.registerByEmailResponseAction -= OnRegisterResponse;
	}

	void OnEnable()
	{
		RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);

		RegistrationEvents.Instance.termsAcceptAction += OnTermsChosen;
		RestEvents.Instance.getNOFFriendsAction += GetFriendsResponseAction;

		SocialController.Instance.facebookUserDataAction += OnFacebokUserDataResponse;
		SocialController.Instance.twitterUserDetailAction += OnTwitterUserDataResponse;
		SocialController.Instance.goolgeUserDataAction += OnGoogleUserDataResponse;
	}

	void OnDisable ()
	{
		RegistrationEvents.Instance.termsAcceptAction -= OnTermsChosen;
		RestEvents.Instance.getNOFFriendsAction -= GetFriendsResponseAction;

		SocialController.Instance.facebookUserDataAction -= OnFacebokUserDataResponse;
		SocialController.Instance.twitterUserDetailAction -= OnTwitterUserDataResponse;
		SocialController.Instance.goolgeUserDataAction -= OnGoogleUserDataResponse;
	}

	public void InitWidget(Bundle bundle)
	{
		// The input fields are reset on each init, but stored social ids are kept.
		socialMediaWidget.InitLoginType(SocialMediaWidget.LoginType.REGISTRATION);
		emailInputField.text = string.Empty;
		userInputField.text = string.Empty;
		passwordInputField.text = string.Empty;
		
		HideSocialsIfUserLoginWithFacebook();
		ShowTutorial(true);
	}

	public void ShowTutorial(bool isShow)
	{
		if(isShow)
		{
			TutorialController.Instance.ShowRegistrationTuturial(I2.Loc.ScriptLocalization.registration_tutorial_finalize, KellyAnimation.State.GoodJob, "finalize");	
		}
	}

	private void HideSocialsIfUserLoginWithFacebook()
	{
		// A stored redirect id is reused as the Facebook user id for registration and hides the
		// social-media buttons; with no stored id the buttons are shown.
		if(!string.IsNullOrEmpty(PlayerPrefsHelper.GetFacebookRedirectId()))
		{
			facebookUserId = PlayerPrefsHelper.GetFacebookRedirectId();
			socialMediaWidget.gameObject.SetActive(false);
		}
		else
		{
			socialMediaWidget.gameObject.SetActive(true);
		}
	}

	public void OnRegisterAndStartClick()
	{
		// No request is sent and no loader is shown unless every field check passes.
		if(CheckInputFields())
		{
			ScreenController.Instance.ShowLoader();
			// Example: if both facebookUserId and googleUserId are set, only the Facebook id goes
			// with the request.
			if(facebookUserId != null)
			{
				Debug.Log("facebookUserId: " + facebookUserId);
				RestController.Instance.RegisterByEmailRequest(emailInputField.text, passwordInputField.text, userInputField.text, SocialNetworkType.facebook, facebookUserId);
			}
			else if (googleUserId != null)
			{
				Debug.Log("googleUserId: " + googleUserId);
				RestController.Instance.RegisterByEmailRequest(emailInputField.text, passwordInputField.text, userInputField.text, SocialNetworkType.google, googleUserId);
			}
			else if (twitterUserId != null)
			{
				Debug.Log("twitterUserId: " + twitterUserId);
				RestController.Instance.RegisterByEmailRequest(emailInputField.text, passwordInputField.text, userInputField.text, SocialNetworkType.twitter, twitterUserId);
			}
			else
			{
				RestController.Instance.RegisterByEmailRequest(emailInputField.text, passwordInputField.text, userInputField.text);
			}

			// The registration click is tracked on every validated submit, whichever request
			// branch ran.
			AppsFlyerController.Instance.TrackRegistrationButtonClick(emailInputField.text, userInputField.text);
		}
	}

	/// <summary>
	/// Checks run in order and stop at the first failure, showing one warning toast; empty email
	/// and empty password share the same message. An unchecked terms box opens the terms popup
	/// instead of a toast.
	/// </summary>
	private bool CheckInputFields()
	{
		// Compared with the empty string only, so whitespace-only input passes this check.
		if(emailInputField.text.Equals(string.Empty))
		{
			ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.login_email_and_pass_must_fill_err_txt, SFErrorType.warning, 2);
			return false;
		}
		
		if (!StringFormatHelper.IsValidEmail(emailInputField.text))
		{
			ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.register_email_or_pass_incorrect_err_txt, SFErrorType.warning, 2);
			return false;
		}
		
		if(userInputField.text.Equals(string.Empty))
		{
			ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.register_username_must_be_err_txt, SFErrorType.warning, 2);
			return false;
		}
		
		if(passwordInputField.text.Equals(string.Empty))
		{
			ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.login_email_and_pass_must_fill_err_txt, SFErrorType.warning, 2);
			return false;
		}
		
		// Terms acceptance is read from whether the check image is active, which OnTermsChosen
		// sets.
		if(!checkTermsOn.gameObject.activeSelf)
		{
			OnTermsAndConditionsClick();
			return false;
		}
		return true;
	}

	public void OnTermsAndConditionsClick()
	{
		Bundle bundle = new Bundle();
		// The terms data from UserData is serialized to JSON and passed to the popup under this
		// bundle key.
		bundle.AddKey("terms_conditions_bundle_key", JsonConvert.SerializeObject(UserData.Instance.termsAndConditions));
		ScreenController.Instance.ShowPopup("TermsAndConditionsPopup", bundle);
	}

	public void OnRegisterResponse(RegisterByEmailResponse response)
	{
		UserData.Instance.registerByEmailResponse = response;
		// With a null token nothing is saved, but the map screen is still shown.
		if(response.data.user.access_token != null)
		{
			PlayerPrefsHelper.SaveToken(response.data.user.access_token);
			PlayerPrefsHelper.SaveEmail(emailInputField.text);
			Debug.Log("New token received");
			AppsFlyerController.Instance.TrackUserRegistered(response.data.user.user_id);
		}
		
		ShowMapScreen();
	}

	public void ShowMapScreen()
	{
		Bundle bundle = new Bundle();
		Texture designTexture = UserData.Instance.designTexture;
		bundle.AddKey("desing_texture_bundle_key", designTexture);
		ScreenController.Instance.ShowScreen("MapScreen", bundle);
	}

	public void OnTermsChosen(bool IsAccepted)
	{
		checkTermsOn.gameObject.SetActive(IsAccepted);
	}

	public void OnTermsChoosenCallback(string message)
	{
		// Only the exact string "true" accepts the terms; any other text, including "True",
		// unchecks them.
		if(message.Equals("true"))
		{
			OnTermsChosen(true);
		}
		else
		{
			OnTermsChosen(false);
		}
	}

	public void GetFriendsResponseAction(GetNOFFreindsOrFollowersResponse response)
	{
		ScreenController.Instance.HideLoader();
		// The friends response only signals completion; the login result itself is taken from the
		// social-media widget.
		OnServerSocialLoginResponse(socialMediaWidget.GetLoginResponse());
	}

	public void OnServerSocialLoginResponse(LoginResponse loginResponse)
	{
		ScreenController.Instance.HideLoader();

		if(loginResponse.IsStatusOk())
		{
			if(!string.IsNullOrEmpty(loginResponse.data.user.access_token))
			{
				PlayerPrefsHelper.SaveToken(loginResponse.data.user.access_token);
			}
				
			ScreenController.Instance.ShowScreen("MapScreen");
		}
		else
		{
			// The server's error_description is shown as the toast text.
			ScreenController.Instance.toast.ShowToast(loginResponse.error_description, SFErrorType.warning, 2);
		}
	}
	
	public void OnFacebokUserDataResponse(FacebookUserDataResponse response)
	{
		// Clearing the other ids makes the most recent social login decide which network the
		// registration is linked to.
		twitterUserId = null;
		googleUserId = null;

		if(response.email != null)
		{
			// The email arrives URL-escaped, so it is unescaped before filling the field.
			emailInputField.text = WWW.UnEscapeURL(response.email);
		}
		if(response.name != null)
		{
			userInputField.text = response.name;
		}
		if(response.id != null)
		{
			facebookUserId = response.id;
		}
	}

	public void OnTwitterUserDataResponse(TwitterUserDetailResponse response)
	{
		facebookUserId = null;
		googleUserId = null;

		if(response.name != null)
		{
			userInputField.text = response.name;
		}
		if(response.id != null)
		{
			twitterUserId = response.id;
		}
	}

	public void OnGoogleUserDataResponse(GoogleUserData response)
	{
		facebookUserId = null;
		twitterUserId = null;

		if(response.user_name != null)
		{
			userInputField.text = response.user_name;
		}
		if(response.id != null)
		{
			googleUserId = response.id;
		}
		if(response.email != null)
		{
			emailInputField.text = WWW.UnEscapeURL(response.email);
		}
	}
}
