/*
 * Turns taps on city buildings into server requests and map popups. OnBuildingClicked sends each
 * building type to a loader method. Most of these show the loading indicator, fetch one or more
 * endpoints in parallel through UniRx and check the status of the JSON replies. They then pack the
 * raw response strings into a Bundle under fixed keys for a named popup. The drag flag shared with
 * OnDragOut makes the first tap after a drag only re-enable the city buttons, newsletter and SMS
 * pass an email-confirmation check first, and analytics data is cached in player prefs with a
 * timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CityBuildingClickHandler : MonoBehaviour
{
    /// <summary>
    /// Set from the map's drag events. While it is true, the next building tap is spent clearing it
    /// instead of opening anything.
    /// </summary>
    private bool isDragOutSensetive;

    /// <summary>
    /// Each handler added here is removed with the same delegate in OnDisable. A disabled component
    /// therefore gets no drag or social-popup events, and repeated enable/disable cycles do not
    /// stack duplicate subscriptions.
    /// </summary>
    private void OnEnable()
    {
        MapEvents.Instance.dragIsOutOfSensetiveAction += OnDragOut;
        MapEvents.Instance.SocialPopupDataAction += ShowSocialBuildingPopup;
    }

    private void OnDisable()
    {
        MapEvents.Instance.dragIsOutOfSensetiveAction -= OnDragOut;
        MapEvents.Instance.SocialPopupDataAction -= ShowSocialBuildingPopup;
    }

    /// <summary>
    /// Stores the drag state and turns the city buttons off while the map reports the drag as out
    /// of sensitive range. Passing false turns them back on.
    /// </summary>
    public void OnDragOut(bool isOutOfSensetive)
    {
        isDragOutSensetive = isOutOfSensetive;

        Environment.Instance.SetCityButtonsInteractable(!isDragOutSensetive);
    }

    /// <summary>
    /// Entry point for a tap on a building. If the tap follows an out-of-range drag, it only resets
    /// that state through OnDragOut(false) and opens nothing. Otherwise the switch starts the flow
    /// for the building type. Every handled type also selects its category in the top panel.
    /// Unknown types get a coming-soon toast and leave the category unchanged.
    /// </summary>
    public void OnBuildingClicked(BuildingType buildingType, GetGameWorldResponse.Building buildingData)
    {
        if(isDragOutSensetive) OnDragOut(false);

        else
        {
            
        // Cleared only by the default branch, so the top panel is not switched to a category that
        // has no popup behind it.
        bool showCategory = true;
        switch (buildingType)
        {
            case BuildingType.SHOP:
                GetStoreBuildingData(buildingData);
                break;
            case BuildingType.ANALYTICS_CENTER:
                GetAnaliticsInfo();
                break;
            case BuildingType.ACADEMY:
                SocialMediaBuldingPopup.GoToAcademy();
                break;
            case BuildingType.VIRTUAL_WALLET:
                GetBankInfoData();
                break;
            case BuildingType.EMAIL:
                GetInboxMessages();
                break;
            case BuildingType.FACEBOOK_PAGE_PARK:
                ShowSocialBuildingPopup(buildingData);
                break;
            case BuildingType.NEWSLETTER:
                GetNewsletter(buildingData);
                break;
            case BuildingType.TEMPLATE_DESIGNS:
                GetTemplateDesigns();
                break;
            case BuildingType.TROPHY_ROOM:
                GetAchivements();
                break;
            case BuildingType.SMS:
                GetSms(buildingData);
                break;
            case BuildingType.YOUR_PROFILE:
                GetUserProfileData();
                break;
            default:
                // Shows the localized coming-soon text as an info toast for 2 seconds.
                ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.functionality_coming_soon_message, SFErrorType.info, 2f);
                showCategory = false;
                break;
        }

        if (showCategory)
        {
            // Runs as soon as the request has been started, not after its reply, so the category
            // changes even when the request later fails.
            MapScreen.Instance.TopPanel.SelectCategory(buildingType);
        }
        }
    }

    /// <summary>
    /// Opens the store popup. Five requests run in parallel: shop, category tree, building-levels
    /// reference book, available upgrades and the user's info. Observable.WhenAll emits once, after
    /// all five complete, with results in source order, so xs[0]..xs[4] match that list. If any
    /// request fails, the error callback runs instead. A sixth request for subcategories follows in
    /// GetAllSubcategories.
    /// </summary>
    public void GetStoreBuildingData(GetGameWorldResponse.Building buildingData)
    {
        ScreenController.Instance.ShowLoader();

        // The reference-book endpoint takes a list of book names in its POST body; only building
        // levels are asked for here.
        List<RefBookEnum> refBooks = new List<RefBookEnum>();
        refBooks.Add(RefBookEnum.building_levels);

        IObservable<string[]> x = Observable.WhenAll(
            ObservableWWW.Get(URLHelper.GetShopURL()
                , URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Get(URLHelper.GetShopCategoryUrl()
                , URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Post(URLHelper.GetRefBookURL()
                , URLHelper.GetRefBookBody(refBooks)
                , URLHelper.GetDefaultAuthoriazationHeadersPost()),
            ObservableWWW.Get(URLHelper.GetAvailableUpgradesURL()
                , URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Get(URLHelper.GetMyInfoURL()
                , URLHelper.GetDefaultAuthoriazationHeaders()));

        x.Subscribe(xs =>
            {
                Debug.Log(xs[0]);
                Debug.Log(xs[1]);
                Debug.Log(xs[2]);
                Debug.Log(xs[3]);
                Debug.Log(xs[4]);
                // When HasError reports a problem, this branch only hides the loader and no popup
                // opens.
                if (!RestController.Instance.GetResponseHandler().HasError(xs))
                {
                    GetAllSubcategories(xs, buildingData);
                }
                else
                {
                    ScreenController.Instance.HideLoader();
                }
            }
            ,
            ex =>
            {
                // A transport failure in any of the five requests ends here: the loader is hidden
                // and the exception message is shown for 2 seconds.
                ScreenController.Instance.HideLoader();
                ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
            });
    }

    /// <summary>
    /// The subcategory request needs a category id, taken from the first entry of the category tree
    /// in xs[1]. First() throws on an empty categoryValues dictionary, so the tree must hold at
    /// least one category.
    /// </summary>
    private void GetAllSubcategories(string[] xs, GetGameWorldResponse.Building buildingData)
    {
        GetCategoriesTreeResponse categoriesTreeResponse = JsonConvert.DeserializeObject<GetCategoriesTreeResponse>(xs[1]);
        Dictionary<string, GetCategoriesTreeResponse.Category> categoryValues = categoriesTreeResponse.data.categoryValues;
        var categoryId = categoryValues.First().Value.category_id;
        Debug.Log("categoryId: " + categoryId);
        ObservableWWW.Get(URLHelper.GetSubCategorieURL(categoryId)
            , URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(
                (string x) =>
                {
                    // The five strings from the first batch travel along with the new reply, so
                    // the popup can receive all six.
                    ShowBuildingPopup(xs, x, buildingData);
                },
                (Exception ex) =>
                {
                    RestController.Instance.responseHandler.BaseResponseError((WWWErrorException) ex);
                }
            );
    }

    /// <summary>
    /// Only the subcategory reply's status is checked here; the other five were checked in
    /// GetStoreBuildingData. On success, the six raw JSON strings and the building's level go into
    /// the bundle under fixed keys. On failure, the reply goes to the response handler.
    /// </summary>
    private void ShowBuildingPopup(string[] xs, string allSubcategoriesForCategory, GetGameWorldResponse.Building buildingData)
    {
        BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse>(allSubcategoriesForCategory);
        if (baseResponse.IsStatusOk())
        {
            ScreenController.Instance.HideLoader();
            Bundle bundle = new Bundle();

            bundle.AddKey("store_building_shop_bundle_key", xs[0]);
            bundle.AddKey("store_building_categories_tree_bundle_key", xs[1]);
            bundle.AddKey("store_building_level_margin_bundle_key", xs[2]);
            bundle.AddKey("building_available_upgrades_bundle_key", xs[3]);
            bundle.AddKey("store_building_user_info_bundle_key", xs[4]);
            bundle.AddKey("store_building_all_sub_categories_bundle_key", allSubcategoriesForCategory);
            bundle.AddKey("building_level_count_bundle_key", buildingData.building_level);
            ScreenController.Instance.ShowPopupOnMap("StoreBuildingPopup", bundle, true);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(baseResponse);
        }
    }

    /// <summary>
    /// Opens the analytics center popup. It reuses the analytics reference book cached in player
    /// prefs while that cache is less than a day old. Otherwise it fetches the book again.
    /// </summary>
    public void GetAnaliticsInfo()
    {
        ScreenController.Instance.ShowLoader();

        if (PlayerPrefsHelper.GetPiwik() != null && !PlayerPrefsHelper.GetPiwik().Equals(string.Empty))
        {
            GetRefBookPiwikResponse response = JsonConvert.DeserializeObject<GetRefBookPiwikResponse>(PlayerPrefsHelper.GetPiwik());
            // Milliseconds derived from local DateTime ticks. StartAnalitycWithData stores
            // CASH_TIME in the same unit, so the difference below is in milliseconds.
            long currentTimeTicks = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            // The limit works out to 86,400,000 ms. Example: a cache stamped 1,000,000,000 checked
            // at 1,090,000,000 gives 90,000,000, which is over the limit, so both requests are
            // repeated.
            if ((currentTimeTicks - response.data.settings.CASH_TIME) > (1 * 24 * 60 * 60 * 1000)) //if analitics info older 24 hour
            {
                StartAnalitycRequestAsync();
            }
            else
            {
                IObservable<string[]> x = Observable.WhenAll(
                    ObservableWWW.Get(URLHelper.GetShopURL()
                        , URLHelper.GetDefaultAuthoriazationHeaders()));

                x.Subscribe(xs =>
                    {
                        Debug.Log(xs[0]);
                        // Only the shop is fetched fresh. The cached reference-book JSON is put
                        // second, so StartAnalitycWithData sees the same two-element layout as
                        // after a full fetch.
                        string[] newXs = {xs[0], PlayerPrefsHelper.GetPiwik()};
                        StartAnalitycWithData(newXs);
                    }
                    ,
                    ex =>
                    {
                        ScreenController.Instance.HideLoader();
                        ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
                    });
            }
        }
        else
        {
            // An absent or empty cache entry also takes the full two-request path.
            StartAnalitycRequestAsync();
        }
    }

    /// <summary>
    /// Fetches the shop and the analytics reference book together. WhenAll keeps this order, so
    /// xs[0] is the shop reply and xs[1] the reference book.
    /// </summary>
    private void StartAnalitycRequestAsync()
    {
        IObservable<string[]> x = Observable.WhenAll(
            ObservableWWW.Get(URLHelper.GetShopURL()
                , URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Get(URLHelper.GetRefBookPiwikURL()
                , URLHelper.GetDefaultAuthoriazationHeaders()));

        x.Subscribe(xs =>
            {
                Debug.Log(xs[0]);
                Debug.Log(xs[1]);
                StartAnalitycWithData(xs);
            }
            ,
            ex =>
            {
                ScreenController.Instance.HideLoader();
                ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
            });
    }

    /// <summary>
    /// Shared by the cached and fresh paths. Both raw strings go into the bundle before parsing,
    /// and the loader is hidden before the status checks. On success, CASH_TIME is reset to now and
    /// saved, so each successful opening restarts the 24-hour window, including one served from the
    /// cache.
    /// </summary>
    private void StartAnalitycWithData(string[] xs)
    {
        Bundle bundle = new Bundle();
        bundle.AddKey("store_building_piwik_bundle_key", xs[0]);
        bundle.AddKey("analitic_piwik_center_bundle_key", xs[1]);
        ScreenController.Instance.HideLoader();
        GetShopResponse shopResponse = JsonConvert.DeserializeObject<GetShopResponse>(xs[0]);
        GetRefBookPiwikResponse refBookPiwikResponse = JsonConvert.DeserializeObject<GetRefBookPiwikResponse>(xs[1]);
        if (shopResponse.IsStatusOk() && refBookPiwikResponse.IsStatusOk())
        {
            long currentTimeTicks = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            refBookPiwikResponse.data.settings.CASH_TIME = currentTimeTicks;
            PlayerPrefsHelper.SavePiwik(refBookPiwikResponse);
            ScreenController.Instance.ShowPopupOnMap("AnalyticCenterPopup", bundle, true);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(shopResponse);
        }
    }

    /// <summary>
    /// Opens the wallet popup. Balance, sales and withdraw history, and the withdrawal-status
    /// reference book are fetched in parallel and stored in the bundle in that order.
    /// </summary>
    public void GetBankInfoData()
    {
        ScreenController.Instance.ShowLoader();

        List<RefBookEnum> refBooks = new List<RefBookEnum>();
        refBooks.Add(RefBookEnum.withdrawal_statuses);

        IObservable<string[]> x = Observable.WhenAll(
            ObservableWWW.Get(URLHelper.GetBalanceWithdrawURL()
                , URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Get(URLHelper.GetSalseAndWithdrawHistoryURL()
                , URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Post(URLHelper.GetRefBookURL()
                , URLHelper.GetRefBookBody(refBooks)
                , URLHelper.GetDefaultAuthoriazationHeadersPost()));

        x.Subscribe(xs =>
            {
                Debug.Log(xs[0]);
                Debug.Log(xs[1]);
                Debug.Log(xs[2]);
                ScreenController.Instance.HideLoader();
                if (!RestController.Instance.GetResponseHandler().HasError(xs))
                {
                    Bundle bundle = new Bundle();

                    bundle.AddKey("bank_balance_bundle_key", xs[0]);
                    bundle.AddKey("bank_history_bundle_key", xs[1]);
                    bundle.AddKey("bank_withdrawal_statuses_bundle_key", xs[2]);
                    ScreenController.Instance.ShowPopupOnMap("VirtualWalletPopup", bundle, true);
                }
                else
                {
                    // Each reply is parsed as a BaseResponse in order. Only the first one with a
                    // non-OK status is reported, and the break means at most one error message per
                    // tap.
                    foreach (var item in xs)
                    {
                        BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse>(item);
                        if (!baseResponse.IsStatusOk())
                        {
                            RestController.Instance.responseHandler.BaseResponseError(baseResponse);
                            break;
                        }
                    }
                }
            }
            ,
            ex =>
            {
                ScreenController.Instance.HideLoader();
                ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
            });
    }

    public void GetInboxMessages()
    {
        ScreenController.Instance.ShowLoader();
        // The request asks for up to 1000 messages starting at offset 0. On failure the loader is
        // hidden and the exception message is shown.
        ObservableWWW.Get(URLHelper.GetInboxPlayerURL(0, 1000)
                , URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(
                response =>
                {
                    ParseMessagesResponse(response);
                },
                ex =>
                {
                    Debug.Log(ex);
                    ScreenController.Instance.HideLoader();
                    ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
                }
            );
    }

    /// <summary>
    /// Parses the reply only to read its status; the popup gets the raw response string. The loader
    /// is hidden before the check, so it disappears in both branches.
    /// </summary>
    public void ParseMessagesResponse(string response)
    {
        Debug.Log("response: "+response);
        GetInboxPlayerMessagesResponse messagesResponse = JsonConvert.DeserializeObject<GetInboxPlayerMessagesResponse>(response);
        ScreenController.Instance.HideLoader();
        if (messagesResponse.IsStatusOk())
        {
            Bundle bundle = new Bundle();
            bundle.AddKey("inbox_messages_bundle_key", response);
            ScreenController.Instance.ShowPopupOnMap("EmailInboxPopup", bundle, true);

        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(messagesResponse);
        }
    }

    /// <summary>
    /// Newsletter and SMS share one flow. Only the BuildingServerEnum value differs, and it decides
    /// the popup mode later in LoadDataForMedia.
    /// </summary>
    private void GetNewsletter(GetGameWorldResponse.Building buildingData)
    {
        CheckEmailAndLoadMedia(buildingData, BuildingServerEnum.newsletter);
    }

    /// <summary>
    /// First step of that flow: fetch the user's info to learn whether their email is confirmed
    /// before any building data is loaded.
    /// </summary>
    public void CheckEmailAndLoadMedia(GetGameWorldResponse.Building buildingData, BuildingServerEnum buildingType)
    {
        ScreenController.Instance.ShowLoader();

        ObservableWWW.Get(URLHelper.GetMyInfoURL()
                , URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(
                (string x) =>
                {
                    GetUserInfo(buildingData, buildingType, x);
                },
                (Exception ex) =>
                {
                    RestController.Instance.responseHandler.BaseResponseError((WWWErrorException) ex);
                }
            );
    }

    public void GetUserInfo(GetGameWorldResponse.Building buildingData, BuildingServerEnum buildingType, string response)
    {
        UserGetInfoResponse baseResponse = JsonConvert.DeserializeObject<UserGetInfoResponse>(response);
        if (baseResponse.IsStatusOk())
        {
            // Only the value 1 counts as confirmed. Any other value opens the resend-confirmation
            // popup with the user's email address instead of loading the building data.
            if (baseResponse.data.user.is_email_confirmed == 1)
            {
                LoadDataForMedia(buildingData, buildingType);
            }
            else
            {
                ScreenController.Instance.HideLoader();
                Bundle bundle = new Bundle();
                bundle.AddKey("confirm_email_detail_bundle_key", baseResponse.data.user.email);
                ScreenController.Instance.ShowPopupOnMap("EmailResendConfirmationPopup", bundle, true);
                
            }
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(baseResponse);
        }

    }

    /// <summary>
    /// Fetches the building-levels reference book and the available upgrades in parallel; xs[0] and
    /// xs[1] follow that order.
    /// </summary>
    private void LoadDataForMedia(GetGameWorldResponse.Building buildingData, BuildingServerEnum buildingType)
    {
        List<RefBookEnum> refBooks = new List<RefBookEnum>();
        refBooks.Add(RefBookEnum.building_levels);

        IObservable<string[]> x = Observable.WhenAll(
            ObservableWWW.Post(URLHelper.GetRefBookURL()
                , URLHelper.GetRefBookBody(refBooks)
                , URLHelper.GetDefaultAuthoriazationHeadersPost()),
            ObservableWWW.Get(URLHelper.GetAvailableUpgradesURL()
                , URLHelper.GetDefaultAuthoriazationHeaders()));

        x.Subscribe(xs =>
            {
                Debug.Log(xs[0]);
                Debug.Log(xs[1]);
                // When a response reports an error, the loader is hidden and the first failed
                // response is reported.
                if (!RestController.Instance.GetResponseHandler().HasError(xs))
                {
                    // Falls back to level 1 when no building data was passed, so the bundle always
                    // carries a level.
                    int levelCount = 1;
                    if (buildingData != null)
                    {
                        levelCount = buildingData.building_level;
                    }

                    Bundle bundle = new Bundle();
                    bundle.AddKey("newsletter_building_level_data_bundle_key", xs[0]);
                    bundle.AddKey("newsletter_available_upgrades_bundle_key", xs[1]);
                    bundle.AddKey("building_level_count_bundle_key", levelCount);
                    bundle.AddKey("newsletter_buidling_type_bundle_key", buildingType);
                    
                    // Both types open the same popup, and the string written to UserData just
                    // before it marks which mode applies. A BuildingServerEnum value other than
                    // newsletter or sms opens nothing.
                    if (buildingType == BuildingServerEnum.newsletter)
                    {
                        UserData.Instance.NewsletterSmsBuildingType = "email";
                        ScreenController.Instance.ShowPopupOnMap("NewsletterSmsPopup", bundle, true);
                    }
                    else if (buildingType == BuildingServerEnum.sms)
                    {
                        UserData.Instance.NewsletterSmsBuildingType = "sms";
                        ScreenController.Instance.ShowPopupOnMap("NewsletterSmsPopup", bundle, true);
                    }
                   
                }
                else
                {
                    ScreenController.Instance.HideLoader();
                    foreach (var item in xs)
                    {
                        BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse>(item);
                        if (!baseResponse.IsStatusOk())
                        {
                            RestController.Instance.responseHandler.BaseResponseError(baseResponse);
                            break;
                        }
                    }
                }
            }
            ,
            ex =>
            {
                ScreenController.Instance.HideLoader();
                ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
            });
    }

    private void GetSms(GetGameWorldResponse.Building buildingData)
    {
        CheckEmailAndLoadMedia(buildingData, BuildingServerEnum.sms);
    }

    /// <summary>
    /// Opens the popup at once and then asks RestController for shop data, with no loader and no
    /// bundle.
    /// </summary>
    private void GetTemplateDesigns()
    {
        ScreenController.Instance.ShowPopupOnMap("DesignTemplatePopup", true);
        RestController.Instance.GetShopRequest();
    }

    /// <summary>
    /// Runs for taps on the Facebook page park and for the map's social-popup event. It fetches the
    /// game world again and builds the popup data from that reply in ParseGameWorld.
    /// </summary>
    private void ShowSocialBuildingPopup(GetGameWorldResponse.Building buildingData)
    {
        ScreenController.Instance.ShowLoader();
        ObservableWWW.Get(URLHelper.GetGameWorldURL()
                , URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(
                (string x) =>
                {
                    ParseGameWorld(x);
                },
                (Exception ex) =>
                {
                    // Passes the exception text with a warning type. ToString() works for any
                    // exception, so no cast is involved on this path.
                    RestController.Instance.responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning);
                }
            );
    }

    

    /// <summary>
    /// The facebook_page_park item arrives untyped, so its ToString() JSON is parsed a second time
    /// into a dictionary of buildings. The response handler's GetBulding turns that dictionary into
    /// the building used below. That building replaces the data on the city's Facebook building and
    /// updates its shown level before the popup data is built.
    /// </summary>
    public void ParseGameWorld(string response)
    {
        GetGameWorldResponse obj = JsonConvert.DeserializeObject<GetGameWorldResponse>(response);
        if (obj.IsStatusOk())
        {
            obj.data.items.facebook_page_parkDictionary =
                JsonConvert.DeserializeObject<Dictionary<string, GetGameWorldResponse.Building>>(obj.data.items
                    .facebook_page_park.ToString());
            List<GetGameWorldResponse.Building> buildings = new List<GetGameWorldResponse.Building>();
            buildings.Add(RestController.Instance.responseHandler.GetBulding(obj.data.items.facebook_page_parkDictionary));

            obj.data.buidlingList = buildings;
            
            Environment.Instance.GetCityBuilding(BuildingType.FACEBOOK_PAGE_PARK).buildingData = buildings[0];
            Environment.Instance.GetCityBuilding(BuildingType.FACEBOOK_PAGE_PARK).UpdateBuildingLevel(buildings[0].building_level);
            GetGameWorldResponse.Building gameWorldInstance = buildings[0];

            int followersCount = 0;
            int unique_visitors = 0;
            if (gameWorldInstance != null && gameWorldInstance.social_network_info != null)
            {
                // TryParse leaves the count at 0 when the text is not a plain integer: "250" gives
                // 250, while "1,234" or null gives 0.
                int.TryParse(gameWorldInstance.social_network_info.nof_followers, out followersCount);
                int.TryParse(gameWorldInstance.social_network_info.unique_visitors, out unique_visitors);
            }

            int level = 0;
            // Level stays 0 only when no building came back.
            if (gameWorldInstance != null) level = gameWorldInstance.building_level;

            // PassSocialData uses the social_network_id set here to pick this network's level
            // borders from the reference book.
            SocialNetworkUserData socialInfo = new SocialNetworkUserData()
            {
               
                socialBuildingType = SocialNetworkType.facebook_page_park,

                followersCount = followersCount,
                level = level,
                social_network_id = 107,
                unique_visitors = unique_visitors
            };
            ShowSocialBuildingPopup(socialInfo);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(obj);
        }
    }
    
    /// <summary>
    /// Second step of the social flow. It requests the social-networks reference book so the level
    /// borders can be attached before the popup opens.
    /// </summary>
    public void ShowSocialBuildingPopup(SocialNetworkUserData socialNetworkUserData)
    {
        ScreenController.Instance.ShowLoader();
        List<RefBookEnum> refBooks = new List<RefBookEnum>();
        refBooks.Add(RefBookEnum.social_networks);

        ObservableWWW.Post(URLHelper.GetRefBookURL()
                , URLHelper.GetRefBookBody(refBooks)
                , URLHelper.GetDefaultAuthoriazationHeadersPost())
            .Subscribe(
                (string x) =>
                {
                    PassSocialData(x, socialNetworkUserData);
                },
                (Exception ex) =>
                {
                    RestController.Instance.responseHandler.BaseResponseError((WWWErrorException) ex);
                }
            );
    }

    

    /// <summary>
    /// Stores the level borders chosen by social_network_id on the user data. The whole object is
    /// then serialized to JSON and put into the bundle as one string.
    /// </summary>
    private void PassSocialData(string socialLevelsRefbook, SocialNetworkUserData socialNetworkUserData)
    {
        ScreenController.Instance.HideLoader();

        BaseRefBookResponse refBookResponse = JsonConvert.DeserializeObject<BaseRefBookResponse>(socialLevelsRefbook);
        if (refBookResponse.IsStatusOk())
        {
            List<BaseRefBookResponse.SocialNetworks> socialLevelRedirectResponse =
                refBookResponse.data.refbooks.social_networks;
            
            socialNetworkUserData.levelOptions =
                SocialHelper.GetLevelRedirectBordersByType(socialLevelRedirectResponse, socialNetworkUserData.social_network_id);

            string socialInfo = JsonConvert.SerializeObject(socialNetworkUserData);
            Bundle bundle = new Bundle();
            bundle.AddKey("social_building_bundle_key", socialInfo);
            ScreenController.Instance.ShowPopupOnMap("SocialMediaBuldingPopup", bundle, true);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(refBookResponse);
        }
    }

    private void GetAchivements()
    {
        ScreenController.Instance.ShowLoader();
        ObservableWWW.Get(URLHelper.GetAchivementsUrl()
                , URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(
                response =>
                {
                    ParseAchivementsResponse(response);
                },
                (Exception ex) =>
                {
                    RestController.Instance.responseHandler.BaseResponseError((WWWErrorException) ex);
                }
            );
    }

    /// <summary>
    /// The loader is hidden before the status check. The typed achievement list is read, but the
    /// popup receives the whole raw response string.
    /// </summary>
    private void ParseAchivementsResponse(string response)
    {
        Debug.Log("response: " + response);
        ScreenController.Instance.HideLoader();
        GetAchivementsResponse achivementsResponse=
            JsonConvert.DeserializeObject<GetAchivementsResponse>(response);
        if (achivementsResponse.IsStatusOk())
        {
            List<GetAchivementsResponse.Achievement> achievements = achivementsResponse.data.achievements;

            Bundle bundle = new Bundle();
            bundle.AddKey("trophy_room_achivements_bundle_key", response);
            ScreenController.Instance.ShowPopupOnMap("TrophyRoomPopup", bundle, true);


        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(achivementsResponse);
        }
    }

    /// <summary>
    /// Opens the profile popup. The profile request and the countries request run in parallel. The
    /// countries request posts a JSON body asking for English names ordered by name_en ascending,
    /// with is_options set to 0.
    /// </summary>
    private void GetUserProfileData()
    {
        ScreenController.Instance.ShowLoader();

        List<RefBookEnum> refBooks = new List<RefBookEnum>();
        refBooks.Add(RefBookEnum.countries);

        var countriesRequest = new CountriesRequest
        {
            is_options = 0,
            lang = "en",
            order_by = "name_en",
            order_way = "ASC"
        };

        // The serialized text is encoded as UTF-8 bytes, which the POST call below takes as its
        // body.
        string postBodyCountry = JsonConvert.SerializeObject(countriesRequest);
            
        IObservable<string[]> x = Observable.WhenAll(
            ObservableWWW.Get(URLHelper.GetUserProfileUrl(), URLHelper.GetDefaultAuthoriazationHeaders()),
            ObservableWWW.Post(URLHelper.GetRefBookCountriesUrl(), System.Text.Encoding.UTF8.GetBytes(postBodyCountry), URLHelper.GetDefaultAuthoriazationHeadersPost()));

        x.Subscribe(xs =>
            {
                Debug.Log(xs[0]);
                Debug.Log(xs[1]);
                ScreenController.Instance.HideLoader();
                if (!RestController.Instance.GetResponseHandler().HasError(xs))
                {
                    Bundle bundle = new Bundle();

                    bundle.AddKey("user_profile_data_key", xs[0]);
                    bundle.AddKey("countries_data_key", xs[1]);

                    ScreenController.Instance.ShowPopupOnMap("UserProfilePopup", bundle, true);
                }
                else
                {
                    // Same as in the wallet flow: only the first reply with a non-OK status is
                    // reported.
                    foreach (var item in xs)
                    {
                        BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse>(item);
                        if (!baseResponse.IsStatusOk())
                        {
                            RestController.Instance.responseHandler.BaseResponseError(baseResponse);
                            break;
                        }
                    }
                }
            }
            ,
            ex =>
            {
                ScreenController.Instance.HideLoader();
                ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning, 2f);
            });
    }

    /// <summary>
    /// Airport delivery has no branch in the OnBuildingClicked switch. This method is its entry
    /// point and goes straight to the shipment request.
    /// </summary>
    public void OnAirportDeliveryClick()
    {
        GetSalesShipment();
    }

    public void GetSalesShipment()
    {
        ScreenController.Instance.ShowLoader();
        ObservableWWW.Get(URLHelper.GetSalesShipmentURL()
                , URLHelper.GetDefaultAuthoriazationHeaders())
            .Subscribe(
                response =>
                {
                    ParseSalesShipment(response);
                },
                (Exception ex) =>
                {
                    RestController.Instance.responseHandler.BaseResponseError(ex.ToString(), SFErrorType.warning);
                }
            );
    }

    /// <summary>
    /// Parses the reply as SalesShipmentResponse only to read its status through the BaseResponse
    /// type; the popup gets the raw string. The loader is hidden before the check, so it is gone in
    /// both branches.
    /// </summary>
    public void ParseSalesShipment(string response)
    {
        Debug.Log("response: " + response);
        ScreenController.Instance.HideLoader();
        BaseResponse baseResponse=
            JsonConvert.DeserializeObject<SalesShipmentResponse>(response);
        if (baseResponse.IsStatusOk())
        {
            Bundle bundle = new Bundle();
            bundle.AddKey("airport_salse_shipment_data_key", response);
            ScreenController.Instance.ShowPopupOnMap("AirportDeliveryPopup", bundle, true);


        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(baseResponse);
        }
    }
}
