/*
 * Runs the store-name step of registration. OnConfirmClick normalises the typed name and checks it
 * locally, then asks the server whether it is free. A free name is stored and the shop is fetched:
 * a fetched shop is updated with initialShopData, and a SHOP_NOT_FOUND error creates one instead;
 * either completion advances RegistrationStepsScreen one step. REST results arrive through
 * RestEvents actions subscribed only while enabled, and isConfrimButtonDisable blocks further
 * confirms while a name check is pending. Focus and edit-end events of the input field are also
 * reported to AppsFlyerController.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

public class StoreNameWidget : MonoBehaviour, RegistrationWidgetsInterface {

	public enum HintStates {
		NONE = 0,
		WRONG,
		OK
	}

	public Text inputHintText;
	public InputField storeNameInputField;
	public Image wrongStoreNameInputImg;
	public Image okStoreNameInputImg;


	public Button confirmBtn;

	/// <summary>
	/// Hint texts are filled from localisation in Start and stay null until then.
	/// </summary>
	private string okHint;
	private string wrongNameHint;
	private string emptyNameHint;
	private string latinHint;
	private string firstLastHint;
	private string minNameHint;
	private string maxNameHint;
	
	private HintStates currentState;

	private void OnEnable() {

		// Cleared on every enable, so a check interrupted by disabling does not leave the button
		// blocked.
		isConfrimButtonDisable = false;

		RestEvents.Instance.shopNameResponseAction += CheckStoreNameResponse;
		RestEvents.Instance.createShopResponseAction += OnCreateShopResponse;
		RestEvents.Instance.getShopResponseAction += OnGetShopResponse;
		RestEvents.Instance.getShopResponseErrAction += OnGetShopResponseError;
		RestEvents.Instance.updateShopResponseAction += OnUpdateShopResponse;
		RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);

        // OnDisable calls RemoveAllListeners, which drops every listener added to onEndEdit from
        // script, not only this one.
        storeNameInputField.onEndEdit.AddListener(OnInputFieldEditEnd);
    }

	private void OnDisable() {
		RestEvents.Instance.shopNameResponseAction -= CheckStoreNameResponse;
		RestEvents.Instance.createShopResponseAction -= OnCreateShopResponse;
		RestEvents.Instance.getShopResponseAction -= OnGetShopResponse;
		RestEvents.Instance.getShopResponseErrAction -= OnGetShopResponseError;
		RestEvents.Instance.updateShopResponseAction -= OnUpdateShopResponse;
		storeNameInputField.onEndEdit.RemoveAllListeners();
        this.StopAllCoroutines();
	}

	// Use this for initialization
	void Start() {
		okHint = I2.Loc.ScriptLocalization.title_choose_store_name_congrats_name_is_available;
		wrongNameHint = I2.Loc.ScriptLocalization.title_choose_store_name_store_name_is_taken;
		emptyNameHint = I2.Loc.ScriptLocalization.registration_name_base_hint;
		latinHint = I2.Loc.ScriptLocalization.registration_name_latin_hint;
		firstLastHint = I2.Loc.ScriptLocalization.registration_name_first_last_char_hint;
		minNameHint = I2.Loc.ScriptLocalization.registration_name_min_char_hint;
		maxNameHint = I2.Loc.ScriptLocalization.registration_name_max_char_hint;
	}

	#region RegistrationWidgetsInterface implementation

	/// <summary>
	/// True from sending a name check until CheckStoreNameResponse runs; OnConfirmClick does
	/// nothing while it is set.
	/// </summary>
	private bool isConfrimButtonDisable = false;

	public void InitWidget(Bundle bundle) {
		// A name already present in initialShopData is shown as accepted without a new check.
		if (UserData.Instance.initialShopData != null && UserData.Instance.initialShopData.Name != null) {
			RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);
			ShowInputHintState(HintStates.OK, this.okHint);
		}
		else {
			ShowInputHintState(HintStates.NONE, string.Empty);
			RegistrationEvents.Instance.OnRegistrationControllsChange(true, false);
		}
		ShowTutorial(true);
	}

	public void ShowTutorial(bool isShow) {
		if (isShow) {
			TutorialController.Instance.ShowRegistrationTuturial(I2.Loc.ScriptLocalization.registration_tutorial_name, KellyAnimation.State.GoodJob, "storeName");
		}
	}

	public string GetInputStoreName() {
		string outputValue = storeNameInputField.text;
		// The pattern collapses any run of two or more whitespace characters into one space, e.g.
		// "My   Shop" becomes "My Shop"; single leading or trailing spaces are kept.
		outputValue = trimmer.Replace(outputValue, " ");
		// Writes the normalised text back into the field, so each call also changes what the user
		// sees.
		storeNameInputField.text = outputValue;
		return outputValue;
	}

	public void OnInputValueChanged(string value) {
	}

	private void ShowConfirmationState(bool isConfirm) {
	}

	public void ShowInputHintState(HintStates state, string hint) {
		inputHintText.text = hint;

		currentState = state;

		switch (state) {
		case HintStates.NONE:
			ShowConfirmationState(false);
			inputHintText.gameObject.SetActive(false);
			wrongStoreNameInputImg.gameObject.SetActive(false);
			okStoreNameInputImg.gameObject.SetActive(false);
			break;
		case HintStates.WRONG:
			ShowConfirmationState(false);
			inputHintText.gameObject.SetActive(true);
			wrongStoreNameInputImg.gameObject.SetActive(true);
			okStoreNameInputImg.gameObject.SetActive(false);
			break;
		case HintStates.OK:
			ShowConfirmationState(true);
			inputHintText.gameObject.SetActive(true);
			wrongStoreNameInputImg.gameObject.SetActive(false);
			okStoreNameInputImg.gameObject.SetActive(true);
			break;

		default:
			break;
		}
	}

	public void OnConfirmClick() {
		if (!isConfrimButtonDisable) {
			// Checks run in order: empty, fewer than three characters, more than thirty, bad first
			// or last character, disallowed characters. Only the first failure's hint is shown.
			if (GetInputStoreName().Equals(string.Empty)) {
				ShowInputHintState(HintStates.WRONG, emptyNameHint);
			}
			else if (!IsMinThree(GetInputStoreName())) {
				ShowInputHintState(HintStates.WRONG, minNameHint);
			}
			else if (!IsMaxTherty(GetInputStoreName())) {
				ShowInputHintState(HintStates.WRONG, maxNameHint);
			}
			else if (!IsStartEndFromLatin(GetInputStoreName())) {
				ShowInputHintState(HintStates.WRONG, firstLastHint);
			}
			else if (!IsLatinicOnly(GetInputStoreName())) {
				ShowInputHintState(HintStates.WRONG, latinHint);
			}
			else if (!string.IsNullOrEmpty(PlayerPrefsHelper.GetShopName())) {
				if (PlayerPrefsHelper.GetShopName().Equals(GetInputStoreName())) {
					UserData.Instance.initialShopData.Name = PlayerPrefsHelper.GetShopName();
					RegistrationStepsScreen.Instance.SetCurrentStep(RegistrationStepsScreen.Instance.GetCurrentStep() + 1, true);
					AppsFlyerController.Instance.TrackUserConfirmedShopName();
				}
				else {
					isConfrimButtonDisable = true;
					RestController.Instance.CheckShopNameRequest(GetInputStoreName());
					AppsFlyerController.Instance.TrackUserConfirmedShopName();
				}
			}
			else {
				isConfrimButtonDisable = true;
				RestController.Instance.CheckShopNameRequest(GetInputStoreName());
				AppsFlyerController.Instance.TrackUserConfirmedShopName();
			}
		}
	}

	public void OnTextChanged(string value) {
		// Typing only resets an accepted name; NONE hides the hint, so the value passed as hint is
		// not visible.
		if (this.currentState == HintStates.OK) {
			ShowInputHintState(HintStates.NONE, value);
		}
	}

	public void CheckStoreNameResponse(BaseResponse resposne) {
		this.isConfrimButtonDisable = false;
		// On success the name is stored in UserData and PlayerPrefs, then GetShopRequest leads to
		// OnGetShopResponse or OnGetShopResponseError.
		if (resposne.IsStatusOk()) {
			ShowInputHintState(HintStates.OK, this.okHint);
			ScreenController.Instance.ShowLoader();
			UserData.Instance.initialShopData.Name = GetInputStoreName();
			PlayerPrefsHelper.SaveShopName(GetInputStoreName());
			RestController.Instance.GetShopRequest();
		} else if ("shop name taken".Equals(resposne.error_description)){
			ShowInputHintState(HintStates.WRONG, this.wrongNameHint);
		} else {
			var errorMessage = I2.Loc.ScriptLocalization.popup_check_shop_name_incorrect_name;
			this.ShowInputHintState(HintStates.WRONG, errorMessage);
		}
	}

	public void OnGetShopResponse(GetShopResponse response) {
		UserData.Instance.shopId = response.data.shop.id;
		// The update request sends initialShopData, and its reply arrives in OnUpdateShopResponse.
		RestController.Instance.UpdateShopRequest(UserData.Instance.initialShopData, null);
	}

	public void OnGetShopResponseError(BaseResponse response) {
		ScreenController.Instance.HideLoader();
		// Other errors only hide the loader, leaving the step unchanged.
		if (response.error != null && response.error.code == ErrorCodes.SHOP_NOT_FOUND) {
			RestController.Instance.CreateShopRequest(UserData.Instance.initialShopData);
		}
	}

	public void OnCreateShopResponse(BaseResponse response) {
		Debug.Log("OnCreateShopResponse");
		ScreenController.Instance.HideLoader();
		RegistrationStepsScreen.Instance.SetCurrentStep(RegistrationStepsScreen.Instance.GetCurrentStep() + 1, true);
	}

	public void OnUpdateShopResponse(GetShopResponse response) {
		Debug.Log("OnUpdateShopResponse");
		UserData.Instance.shopId = response.data.shop.id;
		ScreenController.Instance.HideLoader();
		RegistrationStepsScreen.Instance.SetCurrentStep(RegistrationStepsScreen.Instance.GetCurrentStep() + 1, true);
	}

	/// <summary>
	/// Static, so one compiled pattern is shared by all instances.
	/// </summary>
	private static readonly Regex trimmer = new Regex(@"\s\s+");

	#endregion

	private bool IsLatinicOnly(string nameText) {
		// The first character must be a letter or digit; the rest may add spaces, underscores and
		// hyphens, e.g. "my_shop 1" passes and "shop!" fails.
		Regex latinExp = new Regex(@"^[a-zA-Z0-9][A-Za-z0-9 _-]*$");
		if (!latinExp.IsMatch((nameText))) {
			return false;
		}

		return true;
	}

	private bool IsMinThree(string nameText) {
		nameText = nameText.Replace(" ", string.Empty); //remove spaces from name
		if (nameText.Length < 3) {
			return false;
		}

		return true;
	}

	private bool IsMaxTherty(string nameText) {
		// Spaces count here, unlike IsMinThree; exactly 30 characters passes.
		if (nameText.Length > 30) {
			return false;
		}

		return true;
	}

	private bool IsStartEndFromLatin(string nameText) {
		// For "ab c" the first character is "a" and the last is "c"; each is matched as a
		// single-character string.
		var endChar = nameText.Substring(nameText.Length - 1);  
		var startChr = nameText[0].ToString();

		Regex latinExp = new Regex(@"^[a-zA-Z0-9]*$");
		if (!latinExp.IsMatch(startChr) || !latinExp.IsMatch(endChar)) {
			return false;
		}

		return true;
	}

    /// <summary>
    /// Makes the focus event report once per editing session; OnInputFieldEditEnd clears it so the
    /// next focus reports again.
    /// </summary>
    private bool _wasInputFieldFocused;
    private void Update()
    {
        if (!_wasInputFieldFocused && storeNameInputField.isFocused)
        {
            _wasInputFieldFocused = true;
            AppsFlyerController.Instance.TrackNameFieldClick();
        }
    }


    private void OnInputFieldEditEnd(string arg0)
    {
        _wasInputFieldFocused = false;
        // Reports the raw edited text, before GetInputStoreName normalises it.
        AppsFlyerController.Instance.TrackUserEnteredName(arg0);
    }

}
