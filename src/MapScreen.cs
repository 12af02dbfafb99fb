/*
 * Controls the map screen and exposes itself through a static Instance, which other classes use to
 * reach TopPanel and CurrencyPanel. Starting without a bundle fires five requests together; only
 * when all succeed does it apply the shop domain, balance, game world, cooldown settings and
 * language, subscribe push topics and mark the map initialized, and it checks the daily bonus
 * last. The daily bonus answer comes back through a RestEvents handler attached while enabled, and
 * that answer decides between the bonus popup and the tutorial. Missions run as a chain: the
 * missions list, then the steps of one mission, then a popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Newtonsoft.Json;
using Facebook.Unity;
using System;
using DG.Tweening;
using Firebase.Messaging;

public class MapScreen : BaseScreen
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened MapScreen is the one that other classes
    /// reach.
    /// </summary>
    public static MapScreen Instance { get; private set; }

    public GameObject UIPanel;
    public Text domainText;

    public System.Action<PushMessage> pushAction;
    public PushFlowHandler pushFlowHandler;

    public CityMapUIWidgetController mapUIWidgetController;

    public TopPanel TopPanel;
    public CurrencyPanel CurrencyPanel;

    // user info
    UserGetInfoResponse userInfo;

    // The topic name can be optionally prefixed with "/topics/".
    string topicBroadcast = "/topics/jalvidor_broadcast";
    /// <summary>
    /// topicUser is only a prefix: both SubscribePushTopics and UbsubscribePushTopics append the
    /// user id to it, so a user with id 42 uses the prefix followed by "42" in both places.
    /// </summary>
    string topicAndroid = "/topics/jalvidor_android";
    string topicIOS = "/topics/jalvidor_ios";
    string topicUser = "/topics/jalvidor_";

    /// <summary>
    /// Set only after all five startup responses pass the error check; IsMapInit returns it.
    /// </summary>
    bool isMapInitialize;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ScreenController.Instance.SetParentMapPanel(UIPanel);
    }

    /// <summary>
    /// The daily bonus result is delivered as an event and not as a request callback, so
    /// OnGetDailyBonus only runs while this handler is attached.
    /// </summary>
    void OnEnable()
    {
        RestEvents.Instance.getDailyBonusResponseAction += OnGetDailyBonus;
    }

    void OnDisable()
    {
        RestEvents.Instance.getDailyBonusResponseAction -= OnGetDailyBonus;
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// A non-null bundle shows StoreInProcessPopup and skips the whole startup data load.
    /// </summary>
    public override void OnStartScreen(Bundle bundle)
    {
        Input.multiTouchEnabled = true;
        base.OnStartScreen(bundle);

        if (bundle != null)
        {
            ScreenController.Instance.ShowPopup("StoreInProcessPopup");
        }
        else
        {
            GetMapUserData();
        }
    }

    public void GetMapUserData() {
        ScreenController.Instance.ShowLoader();

        var languagesRB = new List<RefBookEnum>();
        languagesRB.Add(RefBookEnum.languages);

        // WhenAll emits only after all five requests finish and keeps the argument order, so xs[0]
        // is the shop, xs[1] the user info, xs[2] the game world, xs[3] the cooldown settings and
        // xs[4] the language refbook. If any request fails, only the error callback runs.
        var requests = Observable.WhenAll(
                ObservableWWW.Get(URLHelper.GetShopURL(), URLHelper.GetDefaultAuthoriazationHeaders()),
                ObservableWWW.Get(URLHelper.GetMyInfoWithRefreshURL(true), URLHelper.GetDefaultAuthoriazationHeaders()),
                ObservableWWW.Get(URLHelper.GetGameWorldURL(), URLHelper.GetDefaultAuthoriazationHeaders()),
                ObservableWWW.Get(URLHelper.GetCooldawnSettingsURL(), URLHelper.GetDefaultAuthoriazationHeaders()),
                ObservableWWW.Post(URLHelper.GetRefBookURL(), URLHelper.GetRefBookBody(languagesRB), URLHelper.GetDefaultAuthoriazationHeadersPost()));
        // The results are handled on the main thread because the handler works with Unity objects,
        // which must be used from that thread.
        requests.ObserveOnMainThread().Subscribe(xs=>{
                Debug.Log(xs[0]);
                Debug.Log(xs[1]);
                Debug.Log(xs[2]);
                Debug.Log(xs[3]);
                Debug.Log(xs[4]);
                if (!RestController.Instance.GetResponseHandler().HasError(xs)) {
                    OnGetShopResponse(JsonConvert.DeserializeObject<GetShopResponse>(xs[0]));
                    userInfo = JsonConvert.DeserializeObject<UserGetInfoResponse>(xs[1]);

                    // The user info is stored in the field before SubscribePushTopics and
                    // SetupLanguage read it further down.
                    OnGetUserInfoReponse(userInfo);
                    Environment.Instance.BuildGameWorld(JsonConvert.DeserializeObject<GetGameWorldResponse>(xs[2]));

                    ScreenController.Instance.HideLoader();

                    SubscribePushTopics(userInfo);

                    // The flag is set before the pending push message is handed to pushFlowHandler
                    // and before the UI widgets and panels are initialized.
                    isMapInitialize = true;

                    pushFlowHandler.OnPushReceived(PushController.push, true);

                    mapUIWidgetController.UpdateUI();
                    TopPanel.Init();
                    CurrencyPanel.Init();

                    PlayerPrefsHelper.SaveCooldawnSettings(xs[3]);

                    SetupLanguage(JsonConvert.DeserializeObject<BaseRefBookResponse>(xs[4]), userInfo);

                    // The daily bonus check runs after the startup loader is hidden, because it
                    // may show a loader of its own.
                    DailyBonus();
                }
            }, ex=>{
                ScreenController.Instance.HideLoader();
                ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2.0f);
            });
    }

    public void GetTutorialUserData(bool autoStart = false) {
        var requests = Observable.WhenAll(
                ObservableWWW.Get(URLHelper.GetUserProfileUrl(), URLHelper.GetDefaultAuthoriazationHeaders()),
                ObservableWWW.Get(URLHelper.GetTutorialsUrl(), URLHelper.GetDefaultAuthoriazationHeaders()));
        // Scenarios are initialized with the profile username before a tutorial is shown by id,
        // and any request error is dropped by the empty handler.
        requests.Subscribe(xs=>{
                var profile = JsonConvert.DeserializeObject<GetUserProfileResponse>(xs[0]);
                var tutorials = JsonConvert.DeserializeObject<GetTuturialsResponse>(xs[1]);
                TutorialController.Instance.InitScenarios(profile.data.user.username, tutorials.data.tutorials);
                TutorialController.Instance.ShowTutorialById("start_playing_");
            }, ex=>{
            });
    }

    /// <summary>
    /// A bonus is requested when no date is saved, when the saved text does not parse, or when its
    /// calendar day differs from today's UTC date. A date saved on the same UTC day causes no
    /// request.
    /// </summary>
    void DailyBonus()
    {
        string lastDailyBonus = PlayerPrefsHelper.GetLastDailyBonusDate();
        if (string.IsNullOrEmpty(lastDailyBonus))
        {
            RequestDailyBonus();
        }
        else
        {
            DateTime lastDailyBonusTime;
            bool parse = DateTime.TryParse(lastDailyBonus, out lastDailyBonusTime);
            if (parse)
            {
                if (lastDailyBonusTime.Date != DateTime.UtcNow.Date)
                {
                    RequestDailyBonus();
                }
            }
            else
            {
                RequestDailyBonus();
            }
        }
    }

    void RequestDailyBonus()
    {
        ScreenController.Instance.ShowLoader();
        RestController.Instance.GetDailyBonus();
    }

    void OnGetDailyBonus(GetDailyBonusResponse response)
    {
        ScreenController.Instance.HideLoader();

        // No popup is shown when the response is non-null and its currentDay is 0 or it is already
        // redeemed; the tutorial is then loaded only if neither store popup exists in the scene.
        // Any other case, including a null response, opens DailyBonusPopup with the response in
        // the bundle.
        if (response != null && (response.data.currentDay == 0 || response.data.isRedeem))
        {
            StoreInProcessPopup storeInProcessPopup = FindObjectOfType<StoreInProcessPopup>();
            YourStoreReadyPopup storeReadyPopup = FindObjectOfType<YourStoreReadyPopup>();
            if (storeInProcessPopup == null && storeReadyPopup == null)
            {
                GetTutorialUserData(false);
            }
        }
        else
        {
            Bundle bundle = new Bundle("dailybonus_popup_data_bundle_key", response);
            ScreenController.Instance.ShowPopupOnMapOver("DailyBonusPopup", bundle);
        }
    }

    public void GetMissions()
    {
        // This loader is hidden either in ParseMissions when no mission qualifies or in
        // ParseStepsData when the steps arrive.
        ScreenController.Instance.ShowLoader();

        var request = ObservableWWW.Get(URLHelper.GetMissionsUrl(), URLHelper.GetDefaultAuthoriazationHeaders());
        request.Subscribe(x => { ParseMissions(x); }, ex => { RestController.Instance.responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning); });
    }

    void ParseMissions(string resp)
    {
        MissionsResponse response = JsonConvert.DeserializeObject<MissionsResponse>(resp);
        if (response.IsStatusOk())
        {
            List<MissionsResponse.Mission> missions = response.data.missions;
            // Only the first qualifying mission is used: an achieved mission whose win the user
            // has not seen yet, or a mission not achieved yet. If none qualifies the loader is
            // hidden here, since no steps request will reach ParseStepsData.
            foreach (var mission in missions)
            {
                // The flags are compared as the integers 1 and 0, so any other value matches
                // neither branch and the loop moves on to the next mission.
                if (mission.is_achieved == 1 && mission.is_win_seen_by_user == 0)
                {
                    GetSteps(mission);
                    return;
                }
                else if (mission.is_achieved == 0)
                {
                    GetSteps(mission);
                    return;
                }
            }
            ScreenController.Instance.HideLoader();
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(response);
        }
    }

    /// <summary>
    /// The mission is captured in the callback so that ParseStepsData receives both the mission and
    /// the raw steps JSON.
    /// </summary>
    void GetSteps(MissionsResponse.Mission mission)
    {
        var request = ObservableWWW.Get(URLHelper.GetStepsUrl(mission.id), URLHelper.GetDefaultAuthoriazationHeaders());
        request.Subscribe(x => { ParseStepsData(mission, x); }, ex => { RestController.Instance.responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning); });
    }

    void ParseStepsData(MissionsResponse.Mission mission, string steps)
    {
        // The loader is hidden before the status is checked, so it closes whether or not the popup
        // opens.
        ScreenController.Instance.HideLoader();

        StepsResponse response = JsonConvert.DeserializeObject<StepsResponse>(steps);
        if (response.IsStatusOk())
        {
            if (response.data.missionSteps != null && response.data.missionSteps.Count > 0)
            {
                Bundle missonsPopupBundle = new Bundle();
                // The mission is serialized back to JSON and the steps are passed as the unparsed
                // response string, so both travel in the bundle as strings.
                missonsPopupBundle.AddKey("missions_data_bundle_key", JsonConvert.SerializeObject(mission));
                missonsPopupBundle.AddKey("missions_steps_data_bundle_key", steps);
                ScreenController.Instance.ShowPopupOnMap("MissionsPopup", missonsPopupBundle, true);
            }
            else
            {
                ScreenController.Instance.toast.ShowToast("Cannot find steps!", SFErrorType.warning, 2.0f);
            }
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(response);
        }
    }

    public override void OnHideScreen()
    {
        base.OnHideScreen();
    }

    /// <summary>
    /// Clears saved preferences, user data and web cookies, signs out of the social services and
    /// unsubscribes push topics before returning to LoadingScreen. The userInfo field is not
    /// cleared here, so the per-user topic can still be built for unsubscribing.
    /// </summary>
    public void OnLogoutClick() {
        PlayerPrefsHelper.DeleteAll();
        UserData.Instance.ClearData();

        UniWebView.ClearCookies();
        SocialController.Instance.googleCotroller.SignOutServer();
        SocialController.Instance.yahooController.LogoutYahoo();
        UbsubscribePushTopics();

        ScreenController.Instance.ShowScreen("LoadingScreen");
    }

    public void OnSettingsClick() {
        ScreenController.Instance.ShowLoader();

        // Uses the same user-info URL as startup and passes the raw response string to the
        // settings popup; the loader is hidden here only when the status is OK.
        var request = ObservableWWW.Get(URLHelper.GetMyInfoWithRefreshURL(true), URLHelper.GetDefaultAuthoriazationHeaders());
        request.Subscribe(x=>{ OnSettingsProceed(x); }, ex=>{ RestController.Instance.responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning); });
    }

    public void OnSettingsProceed(string response)
    {
        BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse>(response);
        if (baseResponse.IsStatusOk())
        {
            ScreenController.Instance.HideLoader();

            Bundle bundle = new Bundle();
            bundle.AddKey("user_info_settings_data_key", response);
            ScreenController.Instance.ShowPopupOnMap("CityMapSettingsPopup", bundle, true);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(baseResponse);
        }
    }

    public void OnShopClick()
    {
        // A tracking action is sent before the shop's domain, as shown in domainText, is opened in
        // the browser.
        RestController.Instance.GameWorkdTrackAction("101", GameWorkdTrackActionType.game_internal_visit.ToString());
        Application.OpenURL("http://" + domainText.text);
    }

    public void OnMissionsClick()
    {
        mapUIWidgetController.StartRegularButtonSequence();
        GetMissions();
    }

    public void UpdateDomain(string domain)
    {
        domainText.text = domain;
    }

    // Post-action handling

    public void OnGetShopResponse(GetShopResponse getShopResponse)
    {
        // The final domain is preferred; the temporary one is used whenever the final one is null
        // or empty.
        if (!string.IsNullOrEmpty(getShopResponse.data.shop.final_domain_name))
        {
            domainText.text = getShopResponse.data.shop.final_domain_name;
        }
        else
        {
            domainText.text = getShopResponse.data.shop.temp_domain_name;
        }

        // save shop to persistence
        if (PlayerPrefsHelper.GetShop().Equals(string.Empty))
        {
            PlayerPrefsHelper.SaveShop(getShopResponse);
            PlayerPrefsHelper.SaveShopName(getShopResponse.data.shop.name);
        }
    }

    public void OnGetUserInfoReponse(UserGetInfoResponse getUserResponse)
    {
        // The balance is updated on every response, while the user info is persisted only when
        // none is stored yet.
        EconomyController.Instance.UpdateUserInfoBalance(getUserResponse.data.user);

        // save user info to persistence
        if (PlayerPrefsHelper.GetUserInfo().Equals(string.Empty))
        {
            PlayerPrefsHelper.SaveUserInfo(getUserResponse);
        }
    }

    void SubscribePushTopics(UserGetInfoResponse userInfo)
    {
        FirebaseMessaging.Subscribe(topicBroadcast);
        SubscribePlatform();
        if (userInfo != null)
        {
            string userTopic = topicUser + userInfo.data.user.id;
            FirebaseMessaging.Subscribe(userTopic);
        }
    }

    public void SubscribePlatform()
    {
        // Platforms other than Android and iOS subscribe to no platform topic.
        if (Application.platform == RuntimePlatform.Android)
        {
            FirebaseMessaging.Subscribe(topicAndroid);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FirebaseMessaging.Subscribe(topicIOS);
        }
        else
        {

        }
    }

    public void UnsubscribePlatform()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            FirebaseMessaging.Unsubscribe(topicAndroid);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FirebaseMessaging.Unsubscribe(topicIOS);
        }
        else
        {

        }
    }

    public void UbsubscribePushTopics()
    {
        FirebaseMessaging.Unsubscribe(topicBroadcast);
        UnsubscribePlatform();
        // The per-user topic is built from the current userInfo field, the same way
        // SubscribePushTopics built it.
        if (userInfo != null)
        {
            FirebaseMessaging.Unsubscribe(topicUser + userInfo.data.user.id);
        }
    }

    public bool IsMapInit()
    {
        return isMapInitialize;
    }

    public UserGetInfoResponse GetUserInfo()
    {
        return userInfo;
    }


    // Spinner button stuff
    public void StartMisssionsButtonCompleteSequence()
    {
        if(mapUIWidgetController != null)
        {
            mapUIWidgetController.StartMissionCompleteButtonSequence();
        }
    }

    private void SetupLanguage(BaseRefBookResponse refbook, UserGetInfoResponse userInfo)
    {
        // When language_id_updated_at is nonzero, the server's choice is applied: the refbook
        // entry whose id matches is saved and the localization reapplied. Otherwise the device's
        // current language, if it is available, is sent to the server and saved without reapplying
        // localization. For example, a current language "English" and a refbook entry with id 3
        // named "English" send language_id "3". Neither loop stops at a match, so with duplicates
        // every match is processed and the last one is saved.
        PlayerPrefsHelper.SaveLanguageRefbook(refbook.data.refbooks.languages);

        if (userInfo.data.user.language_id_updated_at != 0)
        {
            int languageIdCode = userInfo.data.user.language_id;
            foreach (var lang in refbook.data.refbooks.languages)
            {
                if (lang.id == languageIdCode)
                {
                    PlayerPrefsHelper.SaveLanguage(lang.name);
                    LocalizationController.Instance.SetLocalization();
                }
            }
        }
        else
        {
            string currentLang = I2.Loc.LocalizationManager.CurrentLanguage;
            bool hasLanguage = I2.Loc.LocalizationManager.HasLanguage(currentLang, true, true, true);
            if (hasLanguage)
            {
                foreach (var lang in refbook.data.refbooks.languages)
                {
                    if (currentLang.Equals(lang.name))
                    {
                        UserInfoRequest userInfoRequest = new UserInfoRequest();
                        userInfoRequest.language_id = lang.id.ToString();
                        RestController.Instance.UpdateUserInfoRequest(userInfoRequest);
                        PlayerPrefsHelper.SaveLanguage(lang.name);
                    }
                }
            }
        }
    }
}
