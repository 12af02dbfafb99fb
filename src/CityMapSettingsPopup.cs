/*
 * Settings popup for the city map. On start it copies the audio manager's music and sound flags
 * into the toggles, shows the saved language name, and fills the social panel if the bundle
 * carries serialized user info. Its button handlers open child popups for logout, language,
 * password, email and terms, and open the FAQ page in the external browser. Toggle changes are
 * applied to the audio manager at once. Sound settings are saved when the popup closes and before
 * the logout confirmation opens.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class CityMapSettingsPopup : BasePopup
{
    [SerializeField] private CustomToggleButton musicToggleButton;
    [SerializeField] private CustomToggleButton soundToggleButton;
    [SerializeField] private Text currentLanguageText;

    [SerializeField]
    private CityMapSettingsSocialPanel cityMapSettingsSocialPanel;

    private readonly string faqUrl = "https://blog.gameapp.example/faq";
    
    #region BasePopup Overrides
    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);

        SoundSetting soundSetting = AudioManager.Instance.SoundSetting;
        musicToggleButton.IsOn = soundSetting.IsMusicEnable;
        soundToggleButton.IsOn = soundSetting.IsSoundEnable;

        // With no saved language, the label keeps its prefab text. Otherwise the stored name goes
        // through ReplaceTextInBrace with an empty replacement and is then adjusted for display.
        if (!string.IsNullOrEmpty(PlayerPrefsHelper.GetLanguage()))
        {
            var resLang = StringExtensions.ReplaceTextInBrace(PlayerPrefsHelper.GetLanguage(), string.Empty);
            resLang = LocalizationController.Instance.AdjustLangugeName(resLang);
            currentLanguageText.text = resLang;
        }

        // The user info arrives as a JSON string under this key and is deserialized with Json.NET.
        // Without that key, the social panel is not initialised here.
        if(bundle != null && bundle.IsContainKey("user_info_settings_data_key"))
        {
            UserGetInfoResponse userInfoResponse = JsonConvert.DeserializeObject<UserGetInfoResponse>(bundle.GetValueStr("user_info_settings_data_key"));
            cityMapSettingsSocialPanel.Init(userInfoResponse);
        }
    }

    #endregion
    #region UnityMethods
    public void OnLogoutClick()
    {
        AudioManager.Instance.SaveSoundSettings();
        ScreenController.Instance.ShowPopupOver("CityMapSettingsLogoutPopup");
    }

    public void SoundValueChanged()
    {
        AudioManager.Instance.SetSoundVolume(soundToggleButton.IsOn);
    }

    public void MusicValueChanged()
    {
        AudioManager.Instance.SetMusicVolume(musicToggleButton.IsOn);
    }

    public void OnLanguageClick()
    {
        ScreenController.Instance.ShowPopupOnMapOver("LanguageSettingsPopup");
    }

    public void OnTermsOfServiceClick()
    {
        ScreenController.Instance.ShowLoader();
        // Posts to the reference-book settings endpoint using UniRx. On success, the raw response
        // text is passed in the bundle to the terms popup. On failure, only the loader is hidden
        // and nothing else is shown.
        ObservableWWW.Post(URLHelper.GetRefBookSettingsURL(), URLHelper.GetRefBookSettingsBody(), URLHelper.GetDefaultAuthoriazationHeadersPost())
           .Subscribe(x =>
           {
               ScreenController.Instance.HideLoader();
               Bundle bundle = new Bundle();
               bundle.AddKey("terms_conditions_bundle_key", x);
               bundle.AddKey("terms_conditions_no_confirm_bundle_key", string.Empty);
               ScreenController.Instance.ShowPopupOnMapOver("TermsAndConditionsPopup", bundle);
           },
               e =>
               {
                   ScreenController.Instance.HideLoader();
               });
    }

    public void OnChangePasswordClick()
    {   
        ScreenController.Instance.ShowPopupOver("ChangePasswordPopup");
    }

    public void OnChangeEmailClick()
    {
        ScreenController.Instance.ShowPopupOver("ChangeEmailPopup");
    }

    public void OnFAQClick()
    {
        Application.OpenURL(faqUrl);
    }

    public void OnClosePopup()
    {
        ScreenController.Instance.HideCurrentPopup();
        // The save runs on every close, so the toggle changes made in this popup persist.
        AudioManager.Instance.SaveSoundSettings();
    }
    #endregion
}
