/*
 * Edits and validates a new store name. It fills the field from the shop, collapses repeated
 * whitespace and checks the name in a fixed order. A rename request is sent only when the name
 * differs from the one saved in PlayerPrefs. Each failed check shows a localized hint with the
 * wrong icon and stops. A successful rename saves the shop locally and raises
 * OnChangeNameComplete; an unchanged name raises ChangeNameReady without a request, and both move
 * the popup to the logo step.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ChangeStoreNameWidget : MonoBehaviour
{
    /// <summary>
    /// Matches runs of two or more whitespace characters, which GetInputStoreName replaces with one
    /// space.
    /// </summary>
    private readonly static Regex trimmer = new Regex(@"\s\s+");
    public Text inputHintText;

    public enum HintStates
    {
        NONE,
        WRONG,
        OK
    }

    public InputField storeNameInputField;
    public Image wrongStoreNameInputImg;
    public Image okStoreNameInputImg;
    public Button confirmBtn;
    private string okHint;
    private string wrongNameHint;
    private string emptyNameHint;
    private string latinHint;
    private string actualNameHint;
    private string firstLastHint;
    private string minNameHint;
    private string maxNameHint;
    private HintStates currentState;

    private InitialShop shopData;

    void Awake()
    {
        // Hint texts are read from localization once, when the widget wakes.
        okHint = I2.Loc.ScriptLocalization.title_choose_store_name_congrats_name_is_available;
        wrongNameHint = I2.Loc.ScriptLocalization.title_choose_store_name_store_name_is_taken;
        emptyNameHint = I2.Loc.ScriptLocalization.registration_name_base_hint;
        latinHint = I2.Loc.ScriptLocalization.registration_name_latin_hint;
        firstLastHint = I2.Loc.ScriptLocalization.registration_name_first_last_char_hint;
        minNameHint = I2.Loc.ScriptLocalization.registration_name_min_char_hint;
        maxNameHint = I2.Loc.ScriptLocalization.registration_name_max_char_hint;
    }

    public void Init(GetShopResponse.Shop shop)
    {
        shopData = new InitialShop() { Name = shop.name };

        if (shopData != null && shopData.Name != null)
        {
            storeNameInputField.text = shopData.Name;
		    ShowInputHintState(HintStates.OK, actualNameHint);
        }
        else
        {
            ShowInputHintState(HintStates.NONE, String.Empty);
        }
    }

    public string GetInputStoreName()
    {
        string name = storeNameInputField.text;
        // For "My   Shop" the field is rewritten to "My Shop"; a single leading or trailing space
        // stays.
        name = trimmer.Replace(name, " ");
        storeNameInputField.text = name;
        return name;
    }

    public void ShowInputHintState(HintStates state, string hint)
    {
        inputHintText.text = hint;
        currentState = state;
        // The hint text is set in every state, but NONE hides it along with both icons; WRONG and
        // OK show the text with their own icon.
        switch (state)
        {
            case HintStates.NONE:
                inputHintText.gameObject.SetActive(false);
                wrongStoreNameInputImg.gameObject.SetActive(false);
                okStoreNameInputImg.gameObject.SetActive(false);
                break;
            case HintStates.WRONG:
                inputHintText.gameObject.SetActive(true);
                wrongStoreNameInputImg.gameObject.SetActive(true);
                okStoreNameInputImg.gameObject.SetActive(false);
                break;
            case HintStates.OK:
                inputHintText.gameObject.SetActive(true);
                wrongStoreNameInputImg.gameObject.SetActive(false);
                okStoreNameInputImg.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void OnConfirmClick()
    {
        string actualName = PlayerPrefsHelper.GetShopName();
        string inputName = GetInputStoreName();
        // An unchanged name skips every check and the request.
        if (actualName == inputName)
        {
            shopData.Name = actualName;
            ShowInputHintState(HintStates.OK, actualNameHint);
            ChangeStoreNameAndLogoEvents.ChangeNameReady();
            return;
        }

        if (inputName.Equals(string.Empty))
        {
            ShowInputHintState(HintStates.WRONG, emptyNameHint);
            return;
        }
        
        // Spaces are removed before counting, so "a b" has 2 characters and fails, while the 30
        // limit below counts spaces.
        if(!IsMinThree(GetInputStoreName()))
        {
            ShowInputHintState(HintStates.WRONG, minNameHint);
            return;
        }

        if (!IsMaxTherty(GetInputStoreName()))
        {
            ShowInputHintState(HintStates.WRONG, maxNameHint);
            return;
        }

        // First and last characters must be ASCII letters or digits; the empty case was handled
        // above, so indexing is in range. "-shop" or "shop!" fail here.
        if (!IsStartEndFromLatin(GetInputStoreName()))
        {
            ShowInputHintState(HintStates.WRONG, firstLastHint);
            return;
        }

        // The full pattern then allows only letters, digits, space, underscore and hyphen in
        // between, so "sh!op" fails here.
        if (!IsLatinicOnly(GetInputStoreName()))
        {
            ShowInputHintState(HintStates.WRONG, latinHint);
            return;
        }

        ScreenController.Instance.ShowLoader();
        // The request carries only the name, not the rest of the shop data.
        RestController.Instance.UpdateShopRequest(new InitialShop { Name = inputName }, OnUpdateShopResponse);
    }

    public void OnTextChanged(string value)
    {
		// Editing after a success hides the hint and OK icon; a WRONG hint stays until the next
		// confirm.
		if (currentState == HintStates.OK)
        {
            ShowInputHintState(HintStates.NONE, value);
        }
    }

    public void OnUpdateShopResponse(GetShopResponse response)
    {
        ScreenController.Instance.HideLoader();
        if (response.IsStatusOk())
        {
            ShowInputHintState(HintStates.OK, okHint);
            PlayerPrefsHelper.SaveShopName(response.data.shop.name);
            PlayerPrefsHelper.SaveShop(response);
            // Raising it moves the popup to the logo view with the renamed shop.
            ChangeStoreNameAndLogoEvents.OnChangeNameComplete(response);
            MapScreen.Instance.mapUIWidgetController.UpdateUI();
        }
        else if (response.error != null && response.error.code == 2039) 
        {
            // Error code 2039 shows the hint loaded as wrongNameHint; any other failed response
            // falls to the generic incorrect-name hint below.
            ShowInputHintState(HintStates.WRONG, wrongNameHint);
        }
        else
        {
            string hint = I2.Loc.ScriptLocalization.popup_check_shop_name_incorrect_name;
            ShowInputHintState(HintStates.WRONG, hint);
        }
    }

    private bool IsLatinicOnly(string nameText)
    {
        string pattern = @"^[a-zA-Z0-9][A-Za-z0-9 _-]*$";
        Regex regex = new Regex(pattern);
        if (regex.IsMatch(nameText) == false)
        {
            return false;
        }

        return true;
    }

	private bool IsMinThree(string nameText)
    {
        nameText = nameText.Replace(" ", string.Empty);
        if(nameText.Length<3)
        {
            return false;
        }

        return true;
    }

    private bool IsMaxTherty(string nameText)
    {
        // Exactly 30 characters passes; 31 fails.
        if (nameText.Length > 30)
        {
            return false;
        }

        return true;
    }

    private bool IsStartEndFromLatin(string nameText)
    {
        string lastChar = nameText.Substring(nameText.Length - 1); 
        string firstChar = nameText[0].ToString(); 
        string pattern = @"^[a-zA-Z0-9]*$";
        Regex regex = new Regex(pattern);
        if (regex.IsMatch(firstChar) == false || regex.IsMatch(lastChar) == false)
        {
            return false;
        }

        return true;
    }
}
