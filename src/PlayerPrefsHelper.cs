/*
 * Wraps Unity PlayerPrefs in typed save and get pairs keyed by the constants below. Every write
 * goes through SetString or SetBool, which both call PlayerPrefs.Save before returning. Objects
 * are stored as Newtonsoft JSON, and GetObject turns a missing value into null. The shop, user
 * info and piwik replies are saved as objects but read back as raw JSON text, while error messages
 * and cooldown settings go the other way: saved as raw text and read back parsed. The two timer
 * saves read what is stored, change one part and write the whole object back.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// What the game keeps on the device, over PlayerPrefs. Saved replies and settings are stored as
/// JSON text; a string never saved reads as empty, an object never saved as null.
/// </summary>
public static class PlayerPrefsHelper
{
    /// <summary>
    /// Public because callers pass these as the key argument of SaveNetworkToken, GetNetworkToken
    /// and the last-update methods.
    /// </summary>
    public const string GOOGLE_ACCESS_TOKEN = "google_access_token";
    public const string YAHOO_ACCESS_TOKEN = "yahoo_access_token";
    public const string CONNECT_GMAIL_LAST_UPDATE = "connect_gmail_last_update";
    public const string CONNECT_PHONE_LAST_UPDATE = "connect_phone_last_update";
    public const string CONNECT_YAHOO_LAST_UPDATE = "connect_yahoo_last_update";

    /// <summary>
    /// These strings are the keys on the device; renaming one leaves values saved under the old
    /// name unread.
    /// </summary>
    const string TOKEN = "token";
    const string TEMPORARY_TOKEN = "temporary_token";
    const string USER_ID = "user_id";
    const string EMAIL = "email";
    const string SHOP_NAME = "shop_name";
    const string SHOP = "shop";
    const string USER_INFO = "user_info";
    const string PIWIK = "piwik";
    const string ERROR_MESSAGES = "error_messages";
    const string COOLDAWN_SETTINGS = "cooldawn_settings";
    const string COOLDAWN_POST_TIME = "cooldawn_post_time";
    const string EXPIRATION_TOKEN_TIME = "expiration_token_time";
    const string LANGUAGE = "language";
    const string LANGUAGE_REFBOOK = "language_refbook";
    const string LAST_DAILY_BONUS_DATE = "last_daily_bonus_date";
    const string FACEBOOK_ACCESS_TOKEN = "facebook_access_token";
    const string FACEBOOK_USER_ID = "facebook_user_id";
    const string FACEBOOK_PAGE_ID = "facebook_page_id";
    const string FACEBOOK_PAGE_ACCESS_TOKEN = "facebook_page_access_token";
    const string FACEBOOK_REDIRECT_ID = "facebook_redirect_id";
    const string TWITTER_OAUTH_TOKEN = "twitter_oauth_token";
    const string TWITTER_OAUTH_SECRET_TOKEN = "twitter_oauth_secret_token";
    const string LINKEDIN_ACCESS_TOKEN = "linkedin_access_token";
    const string VK_ACCESS_TOKEN = "vk_access_token";
    const string VK_USER_ID = "vk_user_id";
    const string OK_ACCESS_TOKEN = "ok_access_token";
    const string OK_SESSION = "ok_session";
    const string MISSION_STARTED = "mission_started";
    const string TUTORIAL_FOR_MISSION = "tutorial_for_mission";

    /// <summary>
    /// The quoted slashes are written as literal '/' rather than the culture's date separator, so
    /// the text is month/day/year with two-digit month and day and a four-digit year.
    /// </summary>
    const string LAST_UPDATE_DATE_FORMAT = "MM'/'dd'/'yyyy";

    static void SetString(string key, string value)
    {
        // A null value is stored as the empty string, so a read cannot tell a saved null or ""
        // from a key that was never saved.
        PlayerPrefs.SetString(key, value ?? string.Empty);
        // Flushing after each write means one disk write per call.
        PlayerPrefs.Save();
    }

    static string GetString(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }

    static void SetBool(string key, bool value)
    {
        // Stored as 1 or 0; GetBool treats any other int under the key, and a missing key, as
        // false.
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    static void SetObject(string key, object value)
    {
        // JsonConvert writes a null object as the text "null", which GetObject reads back as null.
        SetString(key, JsonConvert.SerializeObject(value));
    }

    static T GetObject<T>(string key) where T : class
    {
        string json = GetString(key);
        // Only an empty string is caught here; text that is not valid JSON for T makes
        // DeserializeObject throw.
        return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<T>(json);
    }

    public static void DeleteAll()
    {
        // PlayerPrefs.DeleteAll removes every key the app has stored, not only the ones named in
        // this class.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    #region Tokens and user

    /// <summary>
    /// Read back by SocialConnectionHandler.GenerateUrl, which sends it as the state of the
    /// LinkedIn and OK sign-in URLs.
    /// </summary>
    public static void SaveToken(string token) { SetString(TOKEN, token); }
    public static string GetToken() { return GetString(TOKEN); }

    /// <summary>
    /// Token of a social sign-in with no account yet; registration sends it back.
    /// </summary>
    public static void SaveTemporaryToken(string token) { SetString(TEMPORARY_TOKEN, token); }
    public static string GetTemporaryToken() { return GetString(TEMPORARY_TOKEN); }

    public static void SaveUserId(string userId) { SetString(USER_ID, userId); }
    public static string GetUserId() { return GetString(USER_ID); }

    public static void SaveEmail(string email) { SetString(EMAIL, email); }
    public static string GetEmail() { return GetString(EMAIL); }

    public static void SaveShopName(string name) { SetString(SHOP_NAME, name); }
    public static string GetShopName() { return GetString(SHOP_NAME); }

    #endregion

    #region Saved replies

    public static void SaveShop(GetShopResponse shop) { SetObject(SHOP, shop); }
    /// <summary>
    /// Returns the JSON text written by SaveShop, not a GetShopResponse, or "" if nothing was
    /// saved; the same holds for GetUserInfo and GetPiwik.
    /// </summary>
    public static string GetShop() { return GetString(SHOP); }

    public static void SaveUserInfo(UserGetInfoResponse userInfo) { SetObject(USER_INFO, userInfo); }
    public static string GetUserInfo() { return GetString(USER_INFO); }

    public static void SavePiwik(GetRefBookPiwikResponse piwik) { SetObject(PIWIK, piwik); }
    public static string GetPiwik() { return GetString(PIWIK); }

    /// <summary>
    /// Stored exactly as given; text that does not parse as ErrorMessagesRefResponse makes
    /// GetErrorMessages throw, while the save itself never does.
    /// </summary>
    public static void SaveErrorMessages(string errorMessagesJson) { SetString(ERROR_MESSAGES, errorMessagesJson); }
    public static ErrorMessagesRefResponse GetErrorMessages() { return GetObject<ErrorMessagesRefResponse>(ERROR_MESSAGES); }

    public static void SaveCooldawnSettings(string cooldawnSettingsJson) { SetString(COOLDAWN_SETTINGS, cooldawnSettingsJson); }
    public static CoolDawnSettingsResponse GetCooldawnSettings() { return GetObject<CoolDawnSettingsResponse>(COOLDAWN_SETTINGS); }

    #endregion

    #region Timers

    /// <summary>
    /// Keeps the time of the last post on each network, in seconds.
    /// </summary>
    public static void SaveCooldawnPostTime(SocialNetworkType networkType, long postTime)
    {
        // The stored settings, null if none, go to PostLinkTimeSettings together with the new
        // time; postTime must fit in an int, because the cast keeps only its low 32 bits.
        var settings = PostLinkTimeSettings.SaveAndGetPostTimeForNetwork(networkType, GetCooldawnPostTime(), (int)postTime);
        SetObject(COOLDAWN_POST_TIME, settings);
    }

    public static PostLinkTimeSettings GetCooldawnPostTime()
    {
        return GetObject<PostLinkTimeSettings>(COOLDAWN_POST_TIME);
    }

    /// <summary>
    /// Keeps when a network's token was got and how many seconds it lives. Only twitter,
    /// linkedin, odnoklasnuku and vk tokens expire; other types are not stored.
    /// </summary>
    public static void SaveExpirationTokenTime(SocialNetworkType networkType, long getTime, int liveSeconds)
    {
        // Starts from the stored settings so that the other networks' entries stay as they were;
        // only the given network's entry is replaced.
        var settings = GetExpirationTokenTime() ?? new ExpirationTokenSettings();
        var tokenTime = new ExpirationTokenSettings.TokenTime { token_get_time = getTime, token_live_time = liveSeconds };
        switch (networkType)
        {
            case SocialNetworkType.twitter:
                settings.expiration_twitter = tokenTime;
                break;
            case SocialNetworkType.linkedin:
                settings.expiration_linkedin = tokenTime;
                break;
            case SocialNetworkType.odnoklasnuku:
                settings.expiration_ok = tokenTime;
                break;
            case SocialNetworkType.vk:
                settings.expiration_vk = tokenTime;
                break;
            default:
                return;
        }
        SetObject(EXPIRATION_TOKEN_TIME, settings);
    }

    public static ExpirationTokenSettings GetExpirationTokenTime()
    {
        return GetObject<ExpirationTokenSettings>(EXPIRATION_TOKEN_TIME);
    }

    /// <summary>
    /// Stored as given; no date format is applied or checked.
    /// </summary>
    public static void SaveLastDailyBonusDate(string date) { SetString(LAST_DAILY_BONUS_DATE, date); }
    public static string GetLastDailyBonusDate() { return GetString(LAST_DAILY_BONUS_DATE); }

    #endregion

    #region Language

    public static void SaveLanguage(string language) { SetString(LANGUAGE, language); }
    /// <summary>
    /// Returns "" until a language has been saved.
    /// </summary>
    public static string GetLanguage() { return GetString(LANGUAGE); }

    public static void SaveLanguageRefbook(List<BaseRefBookResponse.Language> languages) { SetObject(LANGUAGE_REFBOOK, languages); }

    public static List<BaseRefBookResponse.Language> GetLanguageRefbook()
    {
        // Never returns null: a language list that was never saved reads as a new empty list.
        return GetObject<List<BaseRefBookResponse.Language>>(LANGUAGE_REFBOOK) ?? new List<BaseRefBookResponse.Language>();
    }

    #endregion

    #region Social tokens

    public static void SaveFacebookAccessToken(string token) { SetString(FACEBOOK_ACCESS_TOKEN, token); }
    public static void SaveFacebookUserId(string userId) { SetString(FACEBOOK_USER_ID, userId); }

    public static void SaveFacebookPageId(string pageId) { SetString(FACEBOOK_PAGE_ID, pageId); }
    public static string GetFacebookPageId() { return GetString(FACEBOOK_PAGE_ID); }

    public static void SaveFacebookPageAccessToken(string token) { SetString(FACEBOOK_PAGE_ACCESS_TOKEN, token); }
    public static string GetFacebookPageAccessToken() { return GetString(FACEBOOK_PAGE_ACCESS_TOKEN); }

    public static void SaveFacebookRedirectId(string redirectId) { SetString(FACEBOOK_REDIRECT_ID, redirectId); }
    public static string GetFacebookRedirectId() { return GetString(FACEBOOK_REDIRECT_ID); }

    public static void SaveTwitterOauthToken(string token) { SetString(TWITTER_OAUTH_TOKEN, token); }
    public static string GetTwitterOauthToken() { return GetString(TWITTER_OAUTH_TOKEN); }

    public static void SaveTwitterOauthSecretToken(string token) { SetString(TWITTER_OAUTH_SECRET_TOKEN, token); }
    public static string GetTwitterOauthSecretToken() { return GetString(TWITTER_OAUTH_SECRET_TOKEN); }

    public static void SaveLinkedInAccessToken(string token) { SetString(LINKEDIN_ACCESS_TOKEN, token); }

    public static void SaveVKAccessToken(string token) { SetString(VK_ACCESS_TOKEN, token); }
    public static void SaveVKUserId(string userId) { SetString(VK_USER_ID, userId); }

    public static void SaveOKAccessToken(string token) { SetString(OK_ACCESS_TOKEN, token); }
    public static string GetOKAccessToken() { return GetString(OK_ACCESS_TOKEN); }

    public static void SaveOKSession(string session) { SetString(OK_SESSION, session); }
    public static string GetOKSession() { return GetString(OK_SESSION); }

    #endregion

    #region Contacts networks

    /// <summary>
    /// key is GOOGLE_ACCESS_TOKEN or YAHOO_ACCESS_TOKEN; the value is the provider's token reply
    /// as JSON.
    /// </summary>
    public static void SaveNetworkToken(string key, string value) { SetString(key, value); }
    public static string GetNetworkToken(string key) { return GetString(key); }

    /// <summary>
    /// networkName is the key itself, so it must differ from every key in this class or it
    /// overwrites that value.
    /// </summary>
    public static void SetConnectNetworkState(string networkName, bool isConnected) { SetBool(networkName, isConnected); }
    public static bool IsConnectedNetwork(string networkName) { return GetBool(networkName); }

    public static void SetLastUpdateForNetwork(string key, string date) { SetString(key, date); }

    /// <summary>
    /// With todayIfNever, a network never updated reads as today (the phone's own contacts are
    /// always at hand).
    /// </summary>
    public static string GetLastUpdateForNetwork(string key, bool todayIfNever = false)
    {
        string date = GetString(key);
        if (string.IsNullOrEmpty(date) && todayIfNever)
        {
            // Uses the local date, and the result is not saved, so until SetLastUpdateForNetwork
            // is called each call returns that call's day; without todayIfNever a never-set key
            // returns "".
            date = DateTime.Now.Date.ToString(LAST_UPDATE_DATE_FORMAT);
        }
        return date;
    }

    #endregion

    #region Tutorial

    public static void SetMissionStarted(bool isStarted) { SetBool(MISSION_STARTED, isStarted); }
    /// <summary>
    /// False until SetMissionStarted(true) has been called.
    /// </summary>
    public static bool IsMissionStarted() { return GetBool(MISSION_STARTED); }

    public static void SetTutorialForMission(bool isShown) { SetBool(TUTORIAL_FOR_MISSION, isShown); }
    public static bool IsTutorialShown() { return GetBool(TUTORIAL_FOR_MISSION); }

    #endregion
}
