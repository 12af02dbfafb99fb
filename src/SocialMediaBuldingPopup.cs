/*
 * Popup for one social network tower on the map. It shows whether the network is connected and the
 * tower's level progress, and it offers sign-in, marketing actions, academy videos and website
 * sharing. OnStartPopup reads the network data from a JSON bundle, and InitWidgetByType fills the
 * texts, sprites and level preview. After the open animation, a tutorial chosen by network type is
 * shown. A sign-in leads to OnFollowerCountResponse, received through MapEvents while the popup is
 * enabled, which marks the network connected and creates a level-1 tower when none exists. The
 * isMarketingActionsClick flag carries a marketing request across that sign-in round trip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using System.Collections.Generic;
using I2.Loc;
using Facebook.Unity;
using UniRx;
using Newtonsoft.Json;

public class SocialMediaBuldingPopup : BasePopup
{
    /// <summary>
    /// Static so that the static GoToAcademyVideos can pass the icon of the last initialised
    /// network to the videos popup.
    /// </summary>
    private static Sprite socialIconSprite;

    public PreviewUpgradeBuildingWidget previewUpgradeBuildingWidget;
    public Text socialNetworkTitle;
    public Text followerCountTxt;
    public Slider userCountSlider;

    public Image socialIconImg;
    public Text connectedText;
    public Color connectedColor, disconnectedColor;
    public Text buildMarketingText;

    public GameObject disconnectedPanel, connectedPanel;
    public Button marketingBtn;

    public Image startTowerImg;

    public Button yesButton;

    public Sprite connectedSprite, disconnectedSprite;

    public SocialConnectionHandler socialConnectionHandler;

    SocialNetworkType networkType;
    int buildingLevel;
    int followersCount;
    int networkId;
    int uniqueVisitorsCount;
    List<string> spritePathList;
    string socialName;

    /// <summary>
    /// Per-level threshold table. UpdateSlider reads consecutive thresholds as bands of follower
    /// counts.
    /// </summary>
    private List<BaseRefBookResponse.SocialUpgradeLevel> levelOptions;

    /// <summary>
    /// Set when the marketing button has to force a sign-in, so that the follower callback opens
    /// the marketing popup afterwards. OnYesClick clears it.
    /// </summary>
    bool isMarketingActionsClick;

    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);
        if (bundle != null && bundle.IsContainKey("social_building_bundle_key"))
        {
            // The bundle value is the JSON text of a SocialNetworkUserData.
            SocialNetworkUserData data = JsonConvert.DeserializeObject<SocialNetworkUserData>(
                bundle.GetValueStr("social_building_bundle_key"));
            this.networkType = data.socialBuildingType;
            this.buildingLevel = data.level;
            this.followersCount = data.followersCount;
            this.networkId = data.social_network_id;
            this.levelOptions = data.levelOptions;
            this.uniqueVisitorsCount = data.unique_visitors;
            // The value passed as the follower count is uniqueVisitorsCount, the same value
            // OnFollowerCountResponse uses.
            InitWidgetByType(data, buildingLevel, uniqueVisitorsCount);
        }
        // Runs after InitWidgetByType because socialName is only set there. Without the bundle
        // key, socialName keeps whatever value it had before.
        TutorialController.Instance.ReplaceValue = socialName;
    }

    public override void OnOpenAnimationEnd()
    {
        base.OnOpenAnimationEnd();
        ShowTutorialByNetworkType();
    }

    void OnEnable()
    {
        // These subscriptions are paired with removals in OnDisable, so only an enabled popup
        // reacts to follower counts and share requests.
        MapEvents.Instance.FollowerCountAction += OnFollowerCountResponse;
        MapEvents.Instance.shareWebSiteAction += ShareWebSite;

    }

    void OnDisable()
    {
        MapEvents.Instance.FollowerCountAction -= OnFollowerCountResponse;
        MapEvents.Instance.shareWebSiteAction -= ShareWebSite;
}

    public void OnClosePopup()
    {
        ScreenController.Instance.HideCurrentPopup(true);
        // Reloads the user balance from the server after the popup closes, with no callback.
        EconomyController.Instance.RefreshUserBalanceFromServer(null);
    }

    private void InitWidgetByType(SocialNetworkUserData data, int level, int followersCount)
    {
        spritePathList = new List<string>();
        // A level above 0 means the tower already exists, so the popup opens connected and shows
        // progress.
        if (level > 0)
        {
            SetUiConnected(true);
            UpdateSlider(level, followersCount);
        }
        else
        {
            SetUiConnected(false);
        }
        
        // Only the first resource entry for this network type is used. If none matches,
        // spritePathList stays empty and the titles and sprites keep their previous values.
        foreach (SocialResourceData item in SocialBuildingResources.Instance.socialResourceDataList)
        {
            if (data.socialBuildingType == item.socialNetworkType)
            {
                // The localized title contains a brace placeholder, which ReplaceTextInBrace fills
                // with the network name.
                string titleWithBrace = I2.Loc.ScriptLocalization.Get("title_social_media_build_marketing_tower");
                string titleWithoutBrace = titleWithBrace.ReplaceTextInBrace(item.titleName);

                spritePathList = item.previewPathList;
                socialName = item.titleName;

                buildMarketingText.text = titleWithoutBrace;

                Sprite iconSprite = Resources.Load<Sprite>(item.titleIconPath);
                socialIconSprite = iconSprite; //for Academy videos popup
                socialIconImg.sprite = iconSprite;

                Sprite towerSprite = Resources.Load<Sprite>(item.towerImgPath);
                startTowerImg.sprite = towerSprite;

                if (data.socialBuildingType == SocialNetworkType.facebook_page_park)
                {
                    // For the Facebook page park tower, the image moves to y = 55 and keeps its x.
                    startTowerImg.gameObject.GetComponent<RectTransform>().localPosition = 
                        new Vector2( startTowerImg.gameObject.GetComponent<RectTransform>().localPosition.x,55);
                    socialNetworkTitle.text = "FACEBOOK";
                }
                else
                {
                    socialNetworkTitle.text = item.titleName;
                }

                break;
            }
        }

        // Runs even when no resource matched, in which case it gets the empty sprite list.
        previewUpgradeBuildingWidget.SetTowerLevelList(levelOptions, spritePathList, level, followersCount);
    }

    public void SetUiConnected(bool isConnected)
    {
        if (isConnected)
        {
            disconnectedPanel.SetActive(false);
            connectedPanel.SetActive(true);
            marketingBtn.gameObject.SetActive(true);
            connectedText.text = I2.Loc.ScriptLocalization.title_social_meda_connected;
            connectedText.color = connectedColor;

            // Eсли выполняется туториал, то откроются шаги 3 и 4 и сразу закроются
            if (TutorialController.Instance != null
                && TutorialController.Instance.LastExecutedScenario != null
                && TutorialController.Instance.LastExecutedScenario.Type == "socialmedia_not_api_")
            {
                TutorialController.Instance.CompleteTutorialStepById("socialmedia_not_api_3");
                TutorialController.Instance.CompleteTutorialStepById("socialmedia_not_api_4");
            }
            // Asks the tutorial to move to step 4 of either social media scenario, or to step 5 of
            // the park scenario.
            TutorialController.Instance.TrySwitchStepForCurrentScenario("socialmedia_api_", 4);
            TutorialController.Instance.TrySwitchStepForCurrentScenario("socialmedia_not_api_", 4);
            TutorialController.Instance.TrySwitchStepForCurrentScenario("facebook_park_", 5);
        } else
        {
            disconnectedPanel.SetActive(true);
            connectedPanel.SetActive(false);
            marketingBtn.gameObject.SetActive(false);
            connectedText.text = I2.Loc.ScriptLocalization.title_social_meda_disconnected;
            connectedText.color = disconnectedColor;
        }
    }

    public void OnYesClick()
    {
        

        // A plain yes click never opens the marketing popup afterwards.
        isMarketingActionsClick = false;

        if (networkType == SocialNetworkType.twitter)
        {
            // Twitter with a live stored token skips sign-in and is treated as connected at once.
            bool isAccess = IsAccessTokenAvailable(networkType);
            if (isAccess)
            {
                OnFollowerCountResponse(0);
            }
            else
            {
                SignInSocialByType();
            }
        }
        else
        {
            SignInSocialByType();
        }
    }

    public RectTransform GetYesButtonRt()
    {
        return yesButton.image.rectTransform;
    }

    public RectTransform GetMarketingOptionsButtonRt()
    {
        return marketingBtn.image.rectTransform;
    }

    void SignInSocialByType()
    {
        // Facebook and the page park sign in through the connection handler and Twitter through
        // its own controller. Vk, linkedin and odnoklasnuku sign in through a web view.
        if (networkType == SocialNetworkType.facebook)
        {
            socialConnectionHandler.InitFacebook(networkType);
        }
        else if (networkType == SocialNetworkType.facebook_page_park)
        {
            socialConnectionHandler.InitFacebook(networkType);
        }
        else if (networkType == SocialNetworkType.twitter)
        {
            SocialController.Instance.twitterController.InitTwitter(true);
        }
        else if (networkType == SocialNetworkType.vk)
        {
            InitSocialByType(networkType);
        }
        else if (networkType == SocialNetworkType.linkedin)
        {
            InitSocialByType(networkType);
        }
        else if (networkType == SocialNetworkType.odnoklasnuku)
        {
            InitSocialByType(networkType);
        }
        else if (buildingLevel == 0)
        {
            // Networks without a sign-in reach this point only while the tower is unbuilt. An
            // installed app counts as connected; otherwise a toast asks the user to install it.
            // With a built tower, nothing happens.
            if (AppInstallHelper.IsAppInstalled(networkType))
            {
                OnFollowerCountResponse(0);
            }
            else
            {
                string message = I2.Loc.ScriptLocalization.social_building_popup_install_app_build;
                message = message.ReplaceTextInBrace(socialName);
                ScreenController.Instance.toast.ShowToast(message);
            }
        }
            
            
           
    }

    void InitSocialByType(SocialNetworkType networkType)
    {
        Bundle bundle = new Bundle();
        // The web view popup receives the handler's URL for this network along with the network
        // type.
        bundle.AddKey("web_url_bundle_key", socialConnectionHandler.GenerateUrl(networkType));
        bundle.AddKey("web_social_medial_type_bundle_key", networkType);
        ScreenController.Instance.ShowPopupOnMapOver("WebViewPopup", bundle);
    }

    public void OnFollowerCountResponse(int count)
    {
        // The argument is replaced by uniqueVisitorsCount, so callers that pass 0 still get the
        // stored visitor count.
        count = uniqueVisitorsCount;
        ScreenController.Instance.HideLoader();

        SetUiConnected(true);

        // если кнопка "да" не была нажата (are you remember the tower?) то лвл=0
        if (this.buildingLevel == 0)
        {
            followersCount = count;

            // Inside this block buildingLevel is 0, so the comparison below holds and the tower is
            // saved at level 1. networkId serves as both the string key and the id.
            int level = 1;

            if (level != buildingLevel) // add building
            {
                if (networkType == SocialNetworkType.facebook_page_park)
                {
                    // For the page park, the map building is updated and saved only when it is
                    // found. Other networks are saved without touching a map building.
                    CityBuilding building = Environment.Instance.GetCityBuilding(BuildingType.FACEBOOK_PAGE_PARK);
                    if (building != null)
                    {
                        building.UpdateBuildingLevel(level);
                        Environment.Instance.SaveBuildingOnServer("" + networkId, networkId, level);
                    }
                }
                else
                {
                    Environment.Instance.SaveBuildingOnServer("" + networkId, networkId, level);
                }
            }

            buildingLevel = level;
            UpdateSlider(buildingLevel, followersCount);
            previewUpgradeBuildingWidget.SetTowerLevelList(levelOptions, spritePathList, buildingLevel, followersCount);
            // The slider, the level preview and the map's social building all receive the new
            // level and count.
            Environment.Instance.socialBuildingPlatform.UpdateSocialBuilding(networkType, networkId, buildingLevel, followersCount);
        }

        // Runs whether or not the tower was just created, so a sign-in started from the marketing
        // button ends in the marketing popup.
        if (isMarketingActionsClick)
        {
            ShowMarketingActionsPopup();
        }
    }

    public void OnMarketingActionsClick()
    {
        // With a token, marketing opens directly, except that the page park first needs a saved
        // page id and fetches pages when it is empty. Without a token, networks that have a
        // sign-in set the flag and sign in first.
        bool isAccess = IsAccessTokenAvailable(networkType);
        if (isAccess)
        {
            if (networkType == SocialNetworkType.facebook_page_park)
            {
                if (PlayerPrefsHelper.GetFacebookPageId().Equals(string.Empty))
                {
                    socialConnectionHandler.GetFacebookPages();
                } else
                {
                    ShowMarketingActionsPopup();
                }
            }
            else
            {
                ShowMarketingActionsPopup();
            }
        } else if (networkType == SocialNetworkType.facebook ||
             networkType == SocialNetworkType.facebook_page_park ||
             networkType == SocialNetworkType.twitter ||
             networkType == SocialNetworkType.linkedin ||
             networkType == SocialNetworkType.vk ||
             networkType == SocialNetworkType.odnoklasnuku)
        {
            isMarketingActionsClick = true;
            SignInSocialByType();
        } else
        {
            // Reached by network types that IsAccessTokenAvailable reports as false and that have
            // no sign-in path here.
            ShowMarketingActionsPopup();
        }
    }

    private void ShowTutorialByNetworkType()
    {
        // The page park has its own tutorial. Networks with a sign-in share the API tutorial, and
        // every other type gets the non-API one.
        switch (networkType)
        {
            case SocialNetworkType.facebook_page_park:
                TutorialController.Instance.ShowTutorialById("facebook_park_");
                break;
            case SocialNetworkType.facebook:
            case SocialNetworkType.odnoklasnuku:
            case SocialNetworkType.linkedin:
            case SocialNetworkType.vk:
            case SocialNetworkType.twitter:
                TutorialController.Instance.ShowTutorialById("socialmedia_api_");
                break;
            default:
                TutorialController.Instance.ShowTutorialById("socialmedia_not_api_");
                break;
        }
    }

    public void OnWatchVideoClick()
    {
        // When IsBuild returns false for the academy, a toast is shown and nothing is loaded.
        bool isAcademyLocked = Environment.Instance.IsBuild(BuildingType.ACADEMY);
        if (!isAcademyLocked)
        {
            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.Get("popup_academy_building_is_not_created"));
            return;
        }

        // A negative id sends the user to the general academy list instead of a per-network list.
        int socialID = AcademySocialNetworksPopup.GetSocialIdByNetwork(networkType);
        if (socialID >= 0)
        {
            GoToAcademyVideos(socialID);
        } else
        {
            GoToAcademy();
        }
    }

    public static void GoToAcademy()
    {
        ScreenController.Instance.ShowLoader();
        string url = URLHelper.GetAcademyVideoBySocialNetworksURL();

        // The loader is hidden on both success and error. A response whose status is not OK shows
        // nothing further.
        ObservableWWW.Get(url, URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(
            xs =>
            {
                ScreenController.Instance.HideLoader();
                GetAcademySocialNetworkVideosResponse response = JsonConvert
                    .DeserializeObject<GetAcademySocialNetworkVideosResponse>(xs);
                if (response.IsStatusOk())
                {
                    Bundle bundle = new Bundle("academy_popup_social_video_data_bundle_key", response);
                    ScreenController.Instance.ShowPopupOnMap("AcademySocialNetworksPopup", bundle);
                }
            },
            ex =>
            {
                ScreenController.Instance.HideLoader();
                ScreenController.Instance.toast.ShowToast(ex.Message);
            });
    }

    public static void GoToAcademyVideos(int socialID, string type = "")
    {
        ScreenController.Instance.ShowLoader();
        string url = URLHelper.GetAcademyVideosURL(socialID, type);

        ObservableWWW.Get(url, URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(
            xs =>
            {
                ScreenController.Instance.HideLoader();
                GetAcademyVideosResponse response = JsonConvert.DeserializeObject<GetAcademyVideosResponse>(xs);
                if (response.IsStatusOk())
                {
                    // A missing or empty video list falls back to GoToAcademy, which makes its own
                    // request.
                    if (response.data.videos != null && response.data.videos.Count > 0)
                    {
                        Bundle bundle = new Bundle("academy_popup_video_data_bundle_key", response);
                        // Because socialIconSprite is static, this is the icon from the most
                        // recent InitWidgetByType call.
                        bundle.AddKey("academy_popup_video_logo_sprite_bundle_key", socialIconSprite);
                        ScreenController.Instance.ShowPopupOnMap("AcademyVideosPopup", bundle);
                    }
                    else
                    {
                        GoToAcademy();
                    }
                }
            },
            ex =>
            {
                ScreenController.Instance.HideLoader();
                ScreenController.Instance.toast.ShowToast(ex.Message);
            });
    }

    void ShowMarketingActionsPopup()
    {
        ScreenController.Instance.ShowLoader();
        // WhenAll waits for both requests, and xs keeps their order: xs[0] is the shop JSON and
        // xs[1] is the category tree.
        var watchers = Observable.WhenAll(
            ObservableWWW.Get(URLHelper.GetShopURL(), URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Get(URLHelper.GetShopCategoryUrl(), URLHelper.GetDefaultAuthoriazationHeaders()));

        watchers.Subscribe(xs =>
        {
            Debug.Log(xs[0]);
            Debug.Log(xs[1]);
            

            Bundle bundle = new Bundle();
            bundle.AddKey("store_building_shop_bundle_key", xs[0]);
            bundle.AddKey("store_building_categories_tree_bundle_key", xs[1]);
            bundle.AddKey("marketing_social_name_bundle_key", socialName);
            bundle.AddKey("marketing_social_type_bundle_key", networkType);

            ScreenController.Instance.HideLoader();
            // Only the shop response status is checked. The category JSON goes into the bundle
            // unparsed.
            GetShopResponse getShopResponse = JsonConvert.DeserializeObject<GetShopResponse>(xs[0]);
            if (getShopResponse.IsStatusOk())
            {
                ScreenController.Instance.ShowPopupOnMapOver("MarketingActionsPopup", bundle);
            }
            else
            {
                RestController.Instance.responseHandler.BaseResponseError(getShopResponse);
            }

        },
        ex => {
            ScreenController.Instance.HideLoader();
            ScreenController.Instance.toast.ShowToast(ex.Message);
        });
    }

    public void OnSocialConnectPanelClick()
    {
	    // Clearing the saved page id makes the next page park marketing click fetch pages again.
	    PlayerPrefsHelper.SaveFacebookPageId(string.Empty);
        OnYesClick();
    }

    private void UpdateSlider(int level, int followersCount)
    {
        // An unbuilt tower shows no progress, and the follower text is left unchanged.
        if (level == 0)
        {
            return;
        }
        
        followerCountTxt.text = "" + followersCount;

        List<int> list = new List<int>();
        foreach (BaseRefBookResponse.SocialUpgradeLevel item in levelOptions)
        {
            list.Add(item.threshold);
        }

        // At the top level the slider is full; otherwise it shows the percentage position within
        // the current band. Example: thresholds 0, 100 and 500 with level 2 and 300 followers give
        // (300 - 100) * 100 / (500 - 100) = 50.
        int sliderValue = 0;;
        for (int i = 0; i < list.Count; i++)
        {
            if (level == list.Count)
            {
                sliderValue = 100;
            } 
            else if (level - 1  == i)
            {
                float currentPartRangeVolume = list[i + 1] - list[i];
                float currentValue = followersCount - list[i];
                // The int cast truncates, so 49.9 becomes 49.
                sliderValue = (int)(currentValue * 100 / currentPartRangeVolume);
            }
        }

        userCountSlider.value = sliderValue;
    }

    bool IsAccessTokenAvailable(SocialNetworkType networkType)
    {
	    // Facebook and the page park depend on granted read permissions, while swarm, instagram
	    // and flickr always count as available. Twitter, linkedin, odnoklasnuku and vk need a
	    // stored token time that IsTokenLive accepts, and any other type returns false.
	    if (networkType == SocialNetworkType.facebook)
	    {
			if (SocialController.Instance.facebookCotroller.IsReadPermissionsGranted())
			    return true;
		    else 
				return false;
	    }

	    if (networkType == SocialNetworkType.facebook_page_park)
	    {
		    if (SocialController.Instance.facebookCotroller.IsReadPermissionsGranted())
			    return true;
		    else 
			    return false;
	    }

	    if (networkType == SocialNetworkType.swarm)
	    {
            return true; // swarm doesnt have token
	    }

	    if (networkType == SocialNetworkType.instagram)
	    {
            return true; // instagram doesnt have token
        }

        if (networkType == SocialNetworkType.flickr)
        {
            return true; // flickr doesnt have token
        }

        if (networkType == SocialNetworkType.twitter)
	    {
		    if (PlayerPrefsHelper.GetExpirationTokenTime() != null 
                && PlayerPrefsHelper.GetExpirationTokenTime().expiration_twitter != null)
		    {
			    ExpirationTokenSettings.TokenTime tokenTime = PlayerPrefsHelper.GetExpirationTokenTime().expiration_twitter;
			    bool isTokenLive = IsTokenLive(tokenTime);
			    if (isTokenLive)
				    return true;
            }
        }

        if (networkType == SocialNetworkType.linkedin)
	    {
		    if (PlayerPrefsHelper.GetExpirationTokenTime() != null 
                && PlayerPrefsHelper.GetExpirationTokenTime().expiration_linkedin != null)
		    {
			    ExpirationTokenSettings.TokenTime tokenTime = PlayerPrefsHelper.GetExpirationTokenTime().expiration_linkedin;
			    bool isTokenLive = IsTokenLive(tokenTime);
			    if (isTokenLive)
				    return true;
            }
        }

        if (networkType == SocialNetworkType.odnoklasnuku)
	    {
		    if (PlayerPrefsHelper.GetExpirationTokenTime() != null 
                && PlayerPrefsHelper.GetExpirationTokenTime().expiration_ok != null)
		    {
			    ExpirationTokenSettings.TokenTime tokenTime = PlayerPrefsHelper.GetExpirationTokenTime().expiration_ok;
			    bool isTokenLive = IsTokenLive(tokenTime);
			    if (isTokenLive)
				    return true;
            }
        }

        if (networkType == SocialNetworkType.vk) 
        {
            if (PlayerPrefsHelper.GetExpirationTokenTime() != null 
                && PlayerPrefsHelper.GetExpirationTokenTime().expiration_vk != null)
            {
                ExpirationTokenSettings.TokenTime tokenTime = PlayerPrefsHelper.GetExpirationTokenTime().expiration_vk;
                bool isTokenLive = IsTokenLive(tokenTime);
                if (isTokenLive)
                    return true;
            }
        }

        return false;
    }

    bool IsTokenLive(ExpirationTokenSettings.TokenTime tokenTime)
    {
		long currentTime = DateFormatHelper.GetCurrentTimeInSeconds();
	    long timeSinceTokenGet = tokenTime.token_get_time;
	    long tokenLiveTime = tokenTime.token_live_time;
        long scatter = currentTime - timeSinceTokenGet;
        // A token counts as live only during the first 90 % of its lifetime. Example: a token
        // obtained at 1000 with a lifetime of 3600 is 3200 s old at 4200, which is below 3240, so
        // it is live; at 4300 it is not.
        if (scatter < tokenLiveTime * 0.9f)
        {
            return true;
        }
        return false;
    }

	public void ShareWebSite()
	{
		ScreenController.Instance.ShowLoader ();

		ProductShareLinkRequest req = new ProductShareLinkRequest ();

		// Pinterest gets a full link (is_short_url "0"), and every other network gets a short one.
		if (networkType == SocialNetworkType.pinterest) {
			req.is_short_url = "0";
		} else {
			req.is_short_url = "1";
		}

		RestController.Instance.GetProductShareLinkRequest (ShareUrlType.SHOP, networkType, req);
	}

}
