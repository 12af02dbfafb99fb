/*
 * Turns each backend call into an address, headers or a body. Address methods join the server
 * root, the fixed "/api/v1/" prefix and a path: free-text parts go through Escape, while numeric
 * ids are appended as they are. Body methods serialize anonymous objects with Json.NET into UTF-8
 * bytes, except the campaign updates, which build WWWForms. Header methods are layered: default
 * headers, then the game token, then the JSON content type, each returning a new dictionary. The
 * class keeps no state of its own, so a changed environment variable or stored token takes effect
 * on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Builds the backend addresses, headers and request bodies. Every address is built on the
/// GAME_SERVER_URL environment variable (default http://127.0.0.1:5080), read on each call.
/// </summary>
public static class URLHelper
{
    public const string CONTENT_TYPE_KEY = "Content-Type";
    public const string CONTENT_TYPE_JSON = "application/json";
    public const string CONTENT_TYPE = "application/json; charset=utf-8";
    public const string AUTHORIZATION_KEY = "Authorization";
    /// <summary>
    /// The trailing space separates the scheme from the token. GetDefaultAuthoriazationHeaders puts
    /// this prefix in front of the stored game token.
    /// </summary>
    public const string ANONYM_TOKEN_PREFIX = "Bearer ";
    public const string TEST_AUTHORIZATION_VALUE = ANONYM_TOKEN_PREFIX + "test-token";

    public const string GET_GMAIL_CONTACTS = "https://www.google.com/m8/feeds/contacts/default/full?alt=json&max-results=1000";

    const string DEFAULT_SERVER_URL = "http://127.0.0.1:5080";
    /// <summary>
    /// This is the single keys set that GetRefBookSettingsBody asks the server for.
    /// </summary>
    const string REFBOOK_SETTINGS_KEYS_SET = "terms_conditions";

    public static string ServerUrl
    {
        get
        {
            string url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            // An empty variable counts as unset. TrimEnd strips every trailing slash, so a value
            // ending in "/" or "//" still gives exactly one slash before "api/v1/" when Api
            // appends it.
            return (string.IsNullOrEmpty(url) ? DEFAULT_SERVER_URL : url).TrimEnd('/');
        }
    }

    static string Api(string path)
    {
        // The path must not begin with "/", or the address gets a double slash. The path may carry
        // its own query string, because Api escapes nothing itself.
        return ServerUrl + "/api/v1/" + path;
    }

    static string Escape(string value)
    {
        // EscapeDataString percent-encodes reserved characters such as "/", "?" and "&". A value
        // like "a/b" becomes "a%2Fb" and stays one path segment or query value, and a space
        // becomes "%20". A null value becomes empty, so a null keyword gives "&kw=".
        return Uri.EscapeDataString(value ?? string.Empty);
    }

    static byte[] JsonBody(object body)
    {
        // Default serializer settings are used, so the member names of the anonymous objects
        // become the JSON keys exactly as written (snake_case where the server wants it). Null
        // members are written as JSON null rather than left out.
        return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
    }

    #region Headers

    public static Dictionary<string, string> GetDefaultHeaders()
    {
        // Every call builds a new dictionary, so a caller can add keys without affecting other
        // requests.
        var headers = new Dictionary<string, string>();
        headers.Add("Accept", CONTENT_TYPE_JSON);
        return headers;
    }

    public static Dictionary<string, string> GetDefaultAuthoriazationHeaders()
    {
        var headers = GetDefaultHeaders();
        // The token is read from PlayerPrefsHelper on each call, so a new login shows up in the
        // next request's headers.
        headers.Add(AUTHORIZATION_KEY, ANONYM_TOKEN_PREFIX + PlayerPrefsHelper.GetToken());
        return headers;
    }

    /// <summary>
    /// For bodies sent as JSON bytes.
    /// </summary>
    public static Dictionary<string, string> GetDefaultAuthoriazationHeadersPost()
    {
        var headers = GetDefaultAuthoriazationHeaders();
        // Dictionary.Add throws on a duplicate key. This works only because the layers below add
        // Accept and Authorization, never Content-Type.
        headers.Add(CONTENT_TYPE_KEY, CONTENT_TYPE_JSON);
        return headers;
    }

    /// <summary>
    /// For the contacts services, with the provider's token instead of the game's.
    /// </summary>
    public static Dictionary<string, string> GetGmailYahooAuthorizationHeaders(string accessToken)
    {
        var headers = new Dictionary<string, string>();
        // Only Authorization is set here, with no Accept header. The token is the contacts
        // provider's, as YahooController passes its access_token.
        headers.Add(AUTHORIZATION_KEY, "Bearer " + accessToken);
        return headers;
    }

    #endregion

    #region Account

    public static string GetRegisterAnonymousUserURL() { return Api("users/anonymous"); }
    public static string GetRegisterByEmailURL() { return Api("users/register"); }
    public static string GetLoginURL() { return Api("users/login"); }
    public static string GetLoginFacebookURL() { return Api("users/login/facebook"); }
    public static string GetLoginGoogleURL() { return Api("users/login/google"); }
    public static string GetLoginTwitterURL() { return Api("users/login/twitter"); }
    public static string GetLogoutURL() { return Api("users/logout"); }
    public static string GetUserConfirmEmailURL() { return Api("users/confirm-email"); }
    public static string GetResetPasswordURL() { return Api("users/reset-password"); }
    public static string GetMyInfoURL() { return Api("users/me"); }
    public static string UpdateLoginToSocialNetworksURL() { return Api("users/me/social-logins"); }
    public static string UpdateUserSeenInfoURL() { return Api("users/me/seen"); }
    public static string GetUserProfileUrl() { return Api("users/me/profile"); }
    public static string GetPostUserAvatarUrl() { return Api("users/me/avatar"); }

    public static string GetMyInfoWithRefreshURL(bool refresh)
    {
        // For example, refresh true gives ".../users/me?refresh=1", and false gives "?refresh=0".
        return GetMyInfoURL() + "?refresh=" + (refresh ? 1 : 0);
    }

    public static string GetUserResendConfirmationURL(string type)
    {
        // The type is escaped into a single path segment after "resend-confirmation/".
        return Api("users/me/resend-confirmation/" + Escape(type));
    }

    public static byte[] GetRegisterByEmailBody(string email, string password, string username)
    {
        return JsonBody(new { email = email, password = password, username = username });
    }

    /// <summary>
    /// Registers and links the social account the player signed in with; temporaryToken is the
    /// token the server gave that social sign-in.
    /// </summary>
    public static byte[] GetRegisterByEmailBody(string email, string password, string username, SocialNetworkType networkType, string socialUserId, string temporaryToken)
    {
        // networkType.ToString() sends the enum member's name. The account stub stores the id
        // under that name in SocialIds, and its social logins look it up under "facebook",
        // "google" and "twitter". So the names must match, or a later social login will not find
        // this account. The stub also uses temporary_token to pick the account that the earlier
        // social sign-in created.
        return JsonBody(new
        {
            email = email,
            password = password,
            username = username,
            social_network = networkType.ToString(),
            social_user_id = socialUserId,
            temporary_token = temporaryToken
        });
    }

    public static byte[] GetLoginBody(string username, string password)
    {
        return JsonBody(new { username = username, password = password });
    }

    public static byte[] GetLoginFacebookBody(string accessToken, string facebookId)
    {
        return JsonBody(new { access_token = accessToken, facebook_id = facebookId });
    }

    public static byte[] GetLoginGoogleBody(string accessToken, string googleId)
    {
        return JsonBody(new { access_token = accessToken, google_id = googleId });
    }

    /// <summary>
    /// Twitter signs in over OAuth 1.0, so the token secret is sent as well. The account stub
    /// refuses the login when the secret differs from the one its sign-in issued.
    /// </summary>
    public static byte[] GetLoginTwiiterBody(string oauthToken, string oauthTokenSecret, string twitterId)
    {
        return JsonBody(new { oauth_token = oauthToken, oauth_token_secret = oauthTokenSecret, twitter_id = twitterId });
    }

    public static byte[] GetConfirmEmailBody(string token)
    {
        return JsonBody(new { token = token });
    }

    public static byte[] GetResetPasswordBody(string email)
    {
        return JsonBody(new { email = email });
    }

    #endregion

    #region Shop and categories

    public static string GetCategoriesURL() { return Api("categories"); }
    public static string GetCheckShopNameURL() { return Api("shops/check-name"); }
    public static string GetCreateShopURL() { return Api("shops"); }
    public static string GetShopURL() { return Api("shops/mine"); }
    public static string GetUpdateShopURL() { return Api("shops/mine"); }
    public static string GetShopCategoryUrl() { return Api("shops/mine/categories"); }
    public static string GetAddUpdateShopCategoriesURL() { return Api("shops/mine/categories"); }
    public static string GetUpdateShopAnalyticsUrl() { return Api("shops/mine/analytics"); }

    public static string GetSubCategorieURL(string categoryId)
    {
        return Api("categories/" + Escape(categoryId) + "/subcategories");
    }

    public static string GetProductPreviewURL(string categoryId, int offset, int count, string keyword)
    {
        // Example: categoryId "5", offset 0, count 20 and keyword "red shoes" give
        // "categories/5/products?offset=0&count=20&kw=red%20shoes".
        return Api("categories/" + Escape(categoryId) + "/products?offset=" + offset + "&count=" + count + "&kw=" + Escape(keyword));
    }

    public static string GetUpdateOrDeleteCategoryUrl(int categoryId)
    {
        // The int id goes into the path without Escape, because a number has no reserved
        // characters.
        return Api("categories/" + categoryId);
    }

    public static string GetManageProductsDisabledUrl(string userId, string shopId)
    {
        // Both ids are escaped separately, so each stays one path segment.
        return Api("users/" + Escape(userId) + "/shops/" + Escape(shopId) + "/disabled-products");
    }

    public static string GetDomainURL(string domainName)
    {
        return Api("shops/mine/domains/" + Escape(domainName));
    }

    public static string GetSocialNetworkShareURL(int socialNetworkId)
    {
        return Api("shops/mine/share/" + socialNetworkId);
    }

    public static byte[] GetCheckShopNameBody(string name)
    {
        return JsonBody(new { name = name });
    }

    /// <summary>
    /// The shop's own JSON plus the chosen categories, which InitialShop leaves out of its JSON.
    /// </summary>
    public static byte[] GetCreateShopBody(InitialShop shop)
    {
        var body = JObject.FromObject(shop);
        // With null categories, no "categories" key is added. When categories are set, they
        // overwrite any key of that name in the shop's JSON.
        if (shop.categories != null)
        {
            body["categories"] = JArray.FromObject(shop.categories);
        }
        // Formatting.None writes compact JSON, the same form that JsonBody produces.
        return Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
    }

    #endregion

    #region Refbooks and settings

    public static string GetRefBookURL() { return Api("refbooks"); }
    public static string GetRefBookSettingsURL() { return Api("refbooks/settings"); }
    public static string GetRefBookPiwikURL() { return Api("refbooks/piwik"); }
    public static string GetRefBookCountriesUrl() { return Api("refbooks/countries"); }
    public static string GetServiceMessages() { return Api("refbooks/service-messages"); }
    public static string GetCooldawnSettingsURL() { return Api("settings/cooldowns"); }

    public static byte[] GetRefBookBody(List<RefBookEnum> refBooks)
    {
        var request = new RefBookRequest();
        // Each enum member goes as its name. refBooks must not be null, since Select throws
        // ArgumentNullException on a null source.
        request.refbooks = refBooks.Select(x => x.ToString()).ToList();
        return JsonBody(request);
    }

    public static byte[] GetRefBookSettingsBody()
    {
        var request = new RefBookSettingsRequest();
        // The request always carries a one-item list holding REFBOOK_SETTINGS_KEYS_SET.
        request.keys_sets = new List<string> { REFBOOK_SETTINGS_KEYS_SET };
        return JsonBody(request);
    }

    #endregion

    #region World, bonus, academy, missions

    public static string GetGameWorldURL() { return Api("world"); }
    public static string GetAvailableUpgradesURL() { return Api("world/upgrades"); }
    public static string GetDailyBonusURL() { return Api("daily-bonus"); }
    public static string RedeemDailyBonusURL() { return Api("daily-bonus/redeem"); }
    public static string GetAchivementsUrl() { return Api("achievements"); }
    public static string GetMissionsUrl() { return Api("missions"); }
    public static string GetTutorialsUrl() { return Api("tutorials"); }
    public static string PostTutorialsUrl() { return Api("tutorials"); }
    public static string GetAcademyVideoBySocialNetworksURL() { return Api("academy/social-networks"); }

    public static string UpdateGameWorldBuildingURL(int buildingId)
    {
        return Api("world/buildings/" + buildingId);
    }

    public static string GameWorldTrackActionURL(string buildingId, string actionCode)
    {
        return Api("world/buildings/" + Escape(buildingId) + "/actions/" + Escape(actionCode));
    }

    public static string GetStepsUrl(int missionId)
    {
        return Api("missions/" + missionId + "/steps");
    }

    public static string SartMissionUrl(int missionId)
    {
        return Api("missions/" + missionId + "/start");
    }

    public static string GetAcademyVideosURL(int socialNetworkId, string socialNetworkType)
    {
        // socialNetworkType is null for most academy entries. Escape turns null into an empty
        // value, so the address ends in "?type=".
        return Api("academy/social-networks/" + socialNetworkId + "/videos?type=" + Escape(socialNetworkType));
    }

    public static string GetAcademyVideoURL(int socialNetworkId, int videoId)
    {
        return Api("academy/social-networks/" + socialNetworkId + "/videos/" + videoId);
    }

    public static string GetAcademyWatchVideoURL(int videoId)
    {
        return Api("academy/videos/" + videoId + "/watch");
    }

    public static string GetNOFFriendsURL(int socialNetworkId, string socialNetworkUserId)
    {
        // The network's own user id is escaped into the query, because it is free text coming from
        // that network.
        return Api("social-networks/" + socialNetworkId + "/friends?user_id=" + Escape(socialNetworkUserId));
    }

    public static string GetNOFFriendsByTokenURL(int socialNetworkId)
    {
        return Api("social-networks/" + socialNetworkId + "/friends");
    }

    #endregion

    #region Money and sales

    public static string GetAnalyticSalesAmountURL() { return Api("analytics/sales-amount"); }
    public static string GetAnalyticTopSalesURL() { return Api("analytics/top-sales"); }
    public static string GetBalanceWithdrawURL() { return Api("wallet/balance"); }
    public static string GetSalseAndWithdrawHistoryURL() { return Api("wallet/history"); }
    public static string UpdateSalseAndWithdrawURL() { return Api("wallet/transactions"); }
    public static string UpdatePaymentMethodURL() { return Api("wallet/payment-methods"); }
    public static string GetSalesShipmentURL() { return Api("sales/shipments"); }
    public static string GetSMProductsURL() { return Api("store/products"); }
    public static string SMBuyProductsURL() { return Api("store/purchases"); }

    #endregion

    #region Messages and contacts

    /// <summary>
    /// RSS, not JSON.
    /// </summary>
    public static string GetSystemUpdatesNewsURL() { return ServerUrl + "/news/system-updates.rss"; }

    public static string CreateMessageURL() { return Api("inbox"); }

    public static string GetInboxPlayerURL(int offset, int count)
    {
        // Offset and count are appended as plain numbers to page through the inbox, for example
        // "inbox?offset=20&count=10".
        return Api("inbox?offset=" + offset + "&count=" + count);
    }

    public static string GetInboxMessageDetailURL(string messageId)
    {
        return Api("inbox/" + Escape(messageId));
    }

    public static string GetContactsURL(string channel, int socialNetworkId)
    {
        return Api("contacts/" + Escape(channel) + "?social_network_id=" + socialNetworkId);
    }

    public static string GetContactsURL(string channel, int socialNetworkId, string keyword, int limit, int offset)
    {
        // This overload builds on the shorter one, which already opened the query with "?", so it
        // continues with "&". Example: "email", 3, "ann", 50, 0 gives
        // "contacts/email?social_network_id=3&kw=ann&limit=50&offset=0".
        return GetContactsURL(channel, socialNetworkId) + "&kw=" + Escape(keyword) + "&limit=" + limit + "&offset=" + offset;
    }

    public static string SaveContactsFromDeviceBy(int socialNetworkId)
    {
        return Api("contacts/social-networks/" + socialNetworkId);
    }

    public static string DeleteContactURL(int shopId, int socialNetworkId, string fullName)
    {
        // The full name is escaped into one path segment, so "Ann Lee" becomes "Ann%20Lee".
        return Api("shops/" + shopId + "/contacts/" + socialNetworkId + "/" + Escape(fullName));
    }

    #endregion

    #region Campaigns

    public static string GetTemplatesOfEmailsSms(string campaignType)
    {
        return Api("campaigns/" + Escape(campaignType) + "/templates");
    }

    public static string GetTemplateEmailsSmsById(string campaignType, int templateId)
    {
        return Api("campaigns/" + Escape(campaignType) + "/templates/" + templateId);
    }

    public static string GetListOfCampaignsURL(string campaignType)
    {
        return Api("campaigns/" + Escape(campaignType));
    }

    public static string CreateNewCampaignEmailSmsURL(string campaignType)
    {
        // This returns the same address as GetListOfCampaignsURL. Which of the two operations runs
        // depends on the request the caller sends to it.
        return Api("campaigns/" + Escape(campaignType));
    }

    public static string UpdateCampaignEmailsSmsURL(string campaignType)
    {
        return Api("campaigns/" + Escape(campaignType) + "/update");
    }

    /// <summary>
    /// The three campaign updates are forms: utm_campaign picks the campaign, and the one other
    /// field (recipients, products or status, each a JSON text) picks the kind of update.
    /// </summary>
    public static WWWForm UpdateCampaignAddRecipientsBody(string utmCampaign, string recipientsJson)
    {
        return CampaignForm(utmCampaign, "recipients", recipientsJson);
    }

    public static WWWForm UpdateCampaignAddProductsBody(string utmCampaign, string productsJson)
    {
        return CampaignForm(utmCampaign, "products", productsJson);
    }

    public static WWWForm UpdateCampaignPutIntoQueueBody(string utmCampaign, string statusJson)
    {
        return CampaignForm(utmCampaign, "status", statusJson);
    }

    static WWWForm CampaignForm(string utmCampaign, string field, string json)
    {
        var form = new WWWForm();
        // A null value is replaced with an empty string, so the field is still sent, only empty.
        form.AddField("utm_campaign", utmCampaign ?? string.Empty);
        // The field name comes from the calling wrapper: "recipients", "products" or "status". The
        // value goes as the caller's JSON text, without further encoding here.
        form.AddField(field, json ?? string.Empty);
        return form;
    }

    #endregion
}
