/*
 * Runs the logo step of registration. When enabled, it turns on the next control only if a logo
 * sprite already exists. UpdateShop sends the shop data, and the update response hides the loader
 * and advances the registration step by one.
 */
using UnityEngine;

public class LogoEditorWidget : MonoBehaviour, RegistrationWidgetsInterface 
{

	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void OnEnable()
	{
		// The response handler is attached only while the widget is enabled, so a response that
		// arrives after disabling does not advance the step.
		RestEvents.Instance.updateShopResponseAction += UpdateShopResposne;
		if(UserData.Instance.userLogoSprite != null)
		{
			RegistrationEvents.Instance.OnRegistrationControllsChange(true, true);
		}
		else
		{
			RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);
		}
	}

	void OnDisable()
	{
		RestEvents.Instance.updateShopResponseAction -= UpdateShopResposne;
	}

	public void UpdateShop()
	{
		ScreenController.Instance.ShowLoader();
		RestController.Instance.UpdateShopRequest(UserData.Instance.initialShopData, null);
	}

	public void UpdateShopResposne(GetShopResponse shopResposne)
	{
		ScreenController.Instance.HideLoader();
		RegistrationStepsScreen.Instance.SetCurrentStep(RegistrationStepsScreen.Instance.GetCurrentStep() + 1, true);
	}

	public void InitWidget(Bundle bundle)
	{
		ShowTutorial(true);
	}

	public void ShowTutorial(bool isShow)
	{
		if(isShow)
		{
			TutorialController.Instance.ShowRegistrationTuturial(I2.Loc.ScriptLocalization.registration_tutorial_logo, KellyAnimation.State.Blinking, "logo");	
		}
	}
}
