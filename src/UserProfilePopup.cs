/*
 * Shows and edits the player's profile. Names, the country dropdown, ranks, economy values, the
 * latest achievement and the avatar are filled from JSON strings in the opening bundle. Each edit
 * is sent through SaveUserData to RestController. Countries must be parsed before the profile,
 * because both the dropdown search and Init's country lookup read the countries list. While the
 * popup is enabled, economy events keep the money, experience and level texts current.
 * setCustomAvatar tells ShowUserAvatarPopup whether userAvatar already holds a loaded sprite to
 * pass on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;

public class UserProfilePopup : BasePopup {
    [SerializeField] private InputField nameInputField;
    [SerializeField] private InputField lastNameInputField;
    [SerializeField] private Image latestAchievementImage;
    [SerializeField] private Image levelFillImage;
    [SerializeField] private Image experienceFillImage;
    [SerializeField] private Image userAvatar;
    [SerializeField] private Text countryText;
    [SerializeField] private Text realMoneyText;
    [SerializeField] private Text jalviDorMoneyText;
    [SerializeField] private Text yourRankText;
    [SerializeField] private Text levelText;
    [SerializeField] private Text experienceText;
    [SerializeField] private Text internationalStoreRank;
    [SerializeField] private Text categoryStoreRank;
    [SerializeField] private Text numberOfClients;
	[SerializeField] private Text levelPercentageText;
    [SerializeField] private Text latestAchievement;
    [SerializeField] private Text willBeLatestAchievement;
    [SerializeField] private Dropdown countriesDropdown;
    [SerializeField] private Sprite emptySprite;
	[SerializeField] private Sprite boySprite;
	[SerializeField] private Sprite girlSprite;
    [SerializeField] private ScrollRect scrollRect;

    /// <summary>
    /// Shown in the name field when the profile has no first name.
    /// </summary>
    private const string nameDefaultText = "None";
    private const string decriptionDefaultText = "";
    private const string defaultText = "unknown";

    /// <summary>
    /// Set by Init; SaveUserData writes avatar changes into it, and ShowUserAvatarPopup passes it
    /// to the avatar popup.
    /// </summary>
    private GetUserProfileResponse.User userData;
	/// <summary>
	/// Holds only countries with non-empty names, in response order, so index i matches dropdown
	/// option i.
	/// </summary>
	private IList<GetCountriesResponse.Country> countries;

    /// <summary>
    /// Set when a custom sprite is given or when an avatar download for userAvatar completes.
    /// </summary>
    private bool setCustomAvatar;
	public override void OnStartPopup(Bundle bundle) {
        if (scrollRect != null)
        {
            // (0, 1) scrolls the view back to the top every time the popup opens.
            scrollRect.normalizedPosition = new Vector2(0, 1);
        }
        
        if (bundle != null) {
			if (bundle.IsContainKey("countries_data_key")) {
				GetCountriesResponse countriesResponse = JsonConvert.DeserializeObject<GetCountriesResponse> (bundle.GetValueStr ("countries_data_key"));
				if (countriesResponse != null && countriesResponse.data != null && countriesResponse.data.countries != null)
                {
					// The same empty-name filter as the options loop below keeps list indexes
					// aligned with the dropdown options.
					countries = new List<GetCountriesResponse.Country>();
					foreach(var country in countriesResponse.data.countries)
                    {
                        if (!string.IsNullOrEmpty(country.name))
                            countries.Add(country);
                    }

					countriesDropdown.ClearOptions();
					List<string> countriesNames = new List<string> ();
					for (int i = 0; i < countriesResponse.data.countries.Count; i++) {
                        if (string.IsNullOrEmpty(countriesResponse.data.countries[i].name))
                            continue;

				 		countriesNames.Add (countriesResponse.data.countries [i].name);
					}
					countriesDropdown.AddOptions (countriesNames);
				} 
			} 

			if (bundle.IsContainKey ("user_profile_data_key")) {
				GetUserProfileResponse profileResponse = JsonConvert.DeserializeObject<GetUserProfileResponse> (bundle.GetValueStr ("user_profile_data_key"));
                // The loop below reads countries, so the countries key has to come in the same
                // bundle.
                if(profileResponse.data.user != null)
                {
                    Init(profileResponse.data.user);
                    for (int i = 0; i < countries.Count; i++)
                    {
                        // The profile stores the country id as a string, so it is compared with
                        // the numeric id's text, e.g. "12" matches id 12; the first match selects
                        // that option.
                        if (profileResponse.data.user.country_id == countries[i].id.ToString())
                        {
                            countriesDropdown.value = i;
                            break;
                        }
                    }

                    SetUserAvatarSprite(profileResponse.data.user.avatar_url, profileResponse.data.user.avatar_type_id);
                }

                // Value 0 means either no match or the first country; both cases show the
                // select-country prompt in the caption.
                if (countriesDropdown.value == 0)
                {
                    countriesDropdown.captionText.text = I2.Loc.ScriptLocalization.Get("title_myprofile_select_country");
                }
			} 
		}


		// The visit is reported on every opening, even when the bundle is null.
		RestController.Instance.GameWorkdTrackAction (110.ToString (), "game_internal_visit");
		base.OnStartPopup (bundle);
	}

    public void SetUserAvatarSprite(string url = "", int index = 0)
    {
        // Only index 3 with a non-null URL downloads; indexes 1 and 2 set the built-in sprites,
        // and any other value leaves the avatar unchanged.
        if (url != null && index == 3)
        {
            StartCoroutine(LoadIconImageCoroutine(url, userAvatar));
        }
        else if (index == 1)
        {
            userAvatar.sprite = boySprite;
        }
        else if (index == 2)
        {
            userAvatar.sprite = girlSprite;
        }
    }

    public void ChangeUserAvatar(Sprite avatarSprite)
    {
        userAvatar.sprite = avatarSprite;
        // The flag lets ShowUserAvatarPopup hand this sprite to the avatar popup, which then skips
        // its own download.
        setCustomAvatar = true;
    }

	public void OnDropDownValueChanged(){
		string country = countriesDropdown.captionText.text;
		Debug.Log (country);

		SetCheckView(false);
	}

	/// <summary>
	/// Finds the country whose name equals the caption text; with no match, null is passed and only
	/// the names are sent.
	/// </summary>
	private void SetCheckView(bool clearInput = false) {
		GetCountriesResponse.Country selectedCountry = null;
		foreach (var country in countries) {
			if(countriesDropdown.captionText.text == country.name) {
				selectedCountry = country;
				break;
			}
		}
        SaveUserData(country: selectedCountry);
	}

	public override void OnOpenAnimationEnd() {
		base.OnOpenAnimationEnd ();
		TutorialController.Instance.ShowTutorialById ("your_profile_");
	}

    private void Init(GetUserProfileResponse.User userData) {
        this.userData = userData;

		//Name

		if (string.IsNullOrEmpty(userData.first_name)) {
            nameInputField.text = nameDefaultText;
		} else {
            nameInputField.text = userData.first_name;
			
		}

        if (string.IsNullOrEmpty(userData.last_name))
        {
            lastNameInputField.text = string.Empty;
        }
        else
        {
            lastNameInputField.text = userData.last_name;
        }

        //get id country
        if (userData.country_id != null && countries != null)
        {
            int countryId = 0;
            int.TryParse(userData.country_id, out countryId);

            if (countryId != 0)
            {
                foreach (var country in countries)
                {
                    if (country.id == countryId)
                    {
                        countryText.text = country.name;
                        break;
                    }
                }
            }
        }
        

		yourRankText.text = userData.rank.ToString();

        internationalStoreRank.text = userData.store_position.ToString();
		categoryStoreRank.text = userData.store_position_by_category.ToString();
        numberOfClients.text = userData.nof_clients.ToString();

        // Economy Info
        levelText.text = EconomyController.Instance.userBalanceInfo.level.ToString();

        float levelPercent = EconomyController.Instance.userBalanceInfo.level_percent;
		// The percentage is truncated, e.g. 0.456 shows "45%".
		int levelPrc = (int) (levelPercent * 100f);
		levelPercentageText.text = levelPrc.ToString() + "%";

		levelFillImage.fillAmount = levelPercent;
		experienceFillImage.fillAmount = levelPercent;

		// This works out to experience divided by level_percent, e.g. 30 experience at 0.25 gives
		// 30 / 25 * 100 = 120, shown as "30/120".
		int exp = (int)(EconomyController.Instance.userBalanceInfo.experience / (EconomyController.Instance.userBalanceInfo.level_percent * 100) * 100);

		// Zero or negative experience shows just "0", with no total.
		if(EconomyController.Instance.userBalanceInfo.experience > 0)
        {
			experienceText.text = EconomyController.Instance.userBalanceInfo.experience.ToString() + "/" + exp;
        }
        else
        {
			experienceText.text = "0";
        }

        // Both balances are shown with two decimals in the device culture.
        realMoneyText.text = string.Format("{0:0.00}", EconomyController.Instance.userBalanceInfo.real_money);
        jalviDorMoneyText.text = string.Format("{0:0.00}", EconomyController.Instance.userBalanceInfo.jalvidor_money);

        //Achievemnts
        if (userData.last_achievement.url != null)
        {
            StartCoroutine(LoadIconImageCoroutine(userData.last_achievement.url, latestAchievementImage));
            latestAchievement.gameObject.SetActive(true);
            willBeLatestAchievement.gameObject.SetActive(false);
        }
        else
        {
            latestAchievement.gameObject.SetActive(false);
            willBeLatestAchievement.gameObject.SetActive(true);
        }

    }

    public IEnumerator LoadIconImageCoroutine(string url, Image imageToSet)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            imageToSet.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            DestroyImmediate(www.texture);
            www.Dispose();

            Resources.UnloadUnusedAssets();
        }

        // The flag is set even when the download failed, as long as the target was the avatar
        // image.
        if(imageToSet == userAvatar)
        {
            setCustomAvatar = true; 
        }
    }

	public void OnCloseButtonClick(){
		ScreenController.Instance.HideCurrentPopup(true);
        // The balance is refreshed from the server after the popup closes.
        EconomyController.Instance.RefreshUserBalanceFromServer();
	}

	public void OnNameEditButtonClick() {
		nameInputField.ActivateInputField();
	}

	public void OnDescriptionEditButtonClick() {
        lastNameInputField.ActivateInputField();
	}
		
	public void OnNameEndEdit() {
        // Every end of an edit sends both name fields, even when neither changed.
        SaveUserData();
    }

	public void OnDescriptionEndEdit() {
        SaveUserData();
	}

    /// <summary>
    /// Always sends both names from the fields. The avatar type is sent only when avatarId is
    /// non-zero, the content id only when it is non-empty, and the country only when one is given.
    /// For example, SetBoyAvatar's call sends the names plus avatar_type_id 1.
    /// </summary>
    public void SaveUserData(GetCountriesResponse.Country country= null, int avatarId = 0, string avatarContentId = "")
    {
        SetUserParameters parameters = new SetUserParameters();

        parameters.first_name = nameInputField.text;
        parameters.last_name = lastNameInputField.text;

        if(avatarId != 0)
        {
            parameters.avatar_type_id = avatarId;
            // Avatar values are also copied into userData, which must have been set by Init before
            // any avatar change is saved.
            userData.avatar_type_id = avatarId;
        }

        if (!string.IsNullOrEmpty(avatarContentId))
        {
            parameters.avatar_content_id = avatarContentId;
            userData.avatar_content_id = avatarContentId;
        }

        if (country != null)
        {
            parameters.country_id = country.id.ToString();
        }

        RestController.Instance.GetUserProfileInfoChangeRequest(parameters);
    }

	/// <summary>
	/// Sends the given country together with the current names.
	/// </summary>
	private void SelectCountry(GetCountriesResponse.Country country){
        SaveUserData(country: country);
    }

    public void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so they only run while the popup is
        // active and do not stay registered after it closes.
        EconomyEvents.Instance.JalviDorMoneyUpdateAction += OnJalviDorMoneyUpdate;
        EconomyEvents.Instance.RealMoneyUpdateAction += OnRealMoneyUpdate;
        EconomyEvents.Instance.ExperienceUpdateAction += OnExpirienceUpdate;
        EconomyEvents.Instance.LevelUpdateAction += OnLevelUpdate;
    }

    public void OnDisable()
    {
        EconomyEvents.Instance.JalviDorMoneyUpdateAction -= OnJalviDorMoneyUpdate;
        EconomyEvents.Instance.RealMoneyUpdateAction -= OnRealMoneyUpdate;
        EconomyEvents.Instance.ExperienceUpdateAction -= OnExpirienceUpdate;
        EconomyEvents.Instance.LevelUpdateAction -= OnLevelUpdate;
    }

	public void OnJalviDorMoneyUpdate(float jalviDorMoney)
	{
		string jalviDorMoneyString = string.Format("{0:0.00}", jalviDorMoney);
		jalviDorMoneyText.text = jalviDorMoneyString;   
	}
	
	public void OnRealMoneyUpdate(float realMoney)
	{
		string realMoneyString = string.Format("{0:0.00}", realMoney);
		realMoneyText.text = realMoneyString;   
	}

	public void OnExpirienceUpdate(float exp)
	{
		// The plain value replaces the "x/y" form that Init writes.
		experienceText.text = exp.ToString();
	}

	public void OnLevelUpdate(int level)
	{
		levelText.text = level.ToString();
	}

    public void ShowUserAvatarPopup()
    {
        Bundle bundle = new Bundle();

        // Without a custom sprite, the avatar popup downloads from the user's avatar_url if the
        // type is 3.
        if (setCustomAvatar)
        {
            bundle.AddKey("userAvatarSprite", userAvatar.sprite);
        }

        bundle.AddKey("rawUserData", userData);
        ScreenController.Instance.ShowPopupOnMapOver("UserAvatarPopup", bundle);
    }
}
