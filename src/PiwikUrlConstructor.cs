/*
 * Builds Piwik reporting API request URLs for one site. Each public method joins the https prefix,
 * the caller's host and a fixed query string, which names an API method, date, period, row limit,
 * JSON format and the auth token. Each builder also overwrites the shared static baseUrl with the
 * host it was given, so baseUrl always holds the most recently passed host. Arguments are
 * concatenated without escaping, so they appear in the URL exactly as passed.
 */
using UnityEngine;

public class PiwikUrlConstructor
{
    /// <summary>
    /// Prepended to every URL; because it is public and static, changing it alters all URLs built
    /// afterwards.
    /// </summary>
    public static string prefixUrl = "https://";

    /// <summary>
    /// Assigned by every builder but never read in this class.
    /// </summary>
    public static string baseUrl = "piwik.shopstats.example";

    /// <summary>
    /// Each key already ends with '=', so its value is appended directly after it.
    /// </summary>
    static string MODULE_KEY = "module=";

    static string METHOD_KEY = "method=";

    static string ID_SITE_KEY = "idSite=";

    static string DATE_KEY = "date=";

    static string PERIOD_KEY = "period=";

    static string EXPANDED_KEY = "expanded=";

    static string FILTER_LIMIT_KEY = "filter_limit=";

    static string FORMAT_KEY = "format=";

    static string TOKEN_AUTH_KEY = "token_auth=";

    // FOR GETTING URL
    public static string GetMostViewProductUrl(string piwikBaseUrl, string idSite, string token)
    {
        // Shared static state is updated before the URL is built, so a later call with another
        // host replaces this value.
        baseUrl = piwikBaseUrl;
        string piwikMostViewProductUrl = prefixUrl + piwikBaseUrl + "/?" + MODULE_KEY + "API" + "&" + METHOD_KEY + "Actions.getPageUrls" + "&" + ID_SITE_KEY + idSite + "&" + DATE_KEY + "yesterday" + "&" + PERIOD_KEY + "month" + "&" + EXPANDED_KEY + "1" + "&" + FILTER_LIMIT_KEY + "999" + "&" + FORMAT_KEY + "json" + "&" + TOKEN_AUTH_KEY + token;
        return piwikMostViewProductUrl;
    }

    public static string GetTopVisitingCoutriesUrl(string piwikBaseUrl, string idSite, string token)
    {
        baseUrl = piwikBaseUrl;
        string piwikTopVisitingCoutriesUrl = prefixUrl + piwikBaseUrl + "/?" + MODULE_KEY + "API" + "&" + METHOD_KEY + "UserCountry.getCountry" + "&" + ID_SITE_KEY + idSite + "&" + DATE_KEY + "yesterday" + "&" + PERIOD_KEY + "month" + "&" + EXPANDED_KEY + "1" + "&" + FILTER_LIMIT_KEY + "999" + "&" + FORMAT_KEY + "json" + "&" + TOKEN_AUTH_KEY + token;
        return piwikTopVisitingCoutriesUrl;
    }

    public static string GetBestPerformMarketingCmpUrl(string piwikBaseUrl, string idSite, string token)
    {
        baseUrl = piwikBaseUrl;
        string piwikMarketingCampaignBaseUrl = prefixUrl + piwikBaseUrl + "/?" + MODULE_KEY + "API" + "&" + METHOD_KEY + "MarketingCampaignsReporting.getSource" + "&" + ID_SITE_KEY + idSite + "&" + DATE_KEY + "yesterday" + "&" + PERIOD_KEY + "month" + "&" + EXPANDED_KEY + "1" + "&" + FILTER_LIMIT_KEY + "999" + "&" + FORMAT_KEY + "json" + "&" + TOKEN_AUTH_KEY + token;
        return piwikMarketingCampaignBaseUrl;
    }

    public static string GetBestPerformMarketingVisitorsUrl(string piwikBaseUrl, string idSite, string token)
    {
        baseUrl = piwikBaseUrl;
        // For the same arguments this yields exactly the same string as
        // GetTrafficSourceVisitorUrl.
        string piwikMarketingCampaignBaseUrl = prefixUrl + piwikBaseUrl + "/?" + MODULE_KEY + "API" + "&" + METHOD_KEY + "VisitsSummary.getUniqueVisitors" + "&" + ID_SITE_KEY + idSite + "&" + DATE_KEY + "yesterday" + "&" + PERIOD_KEY + "month" + "&" + EXPANDED_KEY + "1" + "&" + FILTER_LIMIT_KEY + "999" + "&" + FORMAT_KEY + "json" + "&" + TOKEN_AUTH_KEY + token;
        return piwikMarketingCampaignBaseUrl;
    }

    public static string GetTrafficSourceSocialUrl(string piwikBaseUrl, string idSite, string token)
    {
        baseUrl = piwikBaseUrl;
        // Only the method value differs from the other monthly builders; filter_limit=999 asks for
        // at most 999 rows.
        string piwikGetTrafficSourceSocialUrl = prefixUrl + piwikBaseUrl + "/?" + MODULE_KEY + "API" + "&" + METHOD_KEY + "Referrers.getSocials" + "&" + ID_SITE_KEY + idSite + "&" + DATE_KEY + "yesterday" + "&" + PERIOD_KEY + "month" + "&" + EXPANDED_KEY + "1" + "&" + FILTER_LIMIT_KEY + "999" + "&" + FORMAT_KEY + "json" + "&" + TOKEN_AUTH_KEY + token;
        return piwikGetTrafficSourceSocialUrl;
    }

    public static string GetTrafficSourceVisitorUrl(string piwikBaseUrl, string idSite, string token)
    {
        baseUrl = piwikBaseUrl;
        string piwikMarketingCampaignBaseUrl = prefixUrl + piwikBaseUrl + "/?" + MODULE_KEY + "API" + "&" + METHOD_KEY + "VisitsSummary.getUniqueVisitors" + "&" + ID_SITE_KEY + idSite + "&" + DATE_KEY + "yesterday" + "&" + PERIOD_KEY + "month" + "&" + EXPANDED_KEY + "1" + "&" + FILTER_LIMIT_KEY + "999" + "&" + FORMAT_KEY + "json" + "&" + TOKEN_AUTH_KEY + token;
        return piwikMarketingCampaignBaseUrl;
    }

    public static string GetNumberOfUniqueVisitorsUrl(string piwikBaseUrl, string idSite, string token)
    {
        baseUrl = piwikBaseUrl;
        // Unlike the other builders, this one uses date=last31 with period=day instead of
        // yesterday and month, and it leaves out filter_limit.
        string piwikMarketingCampaignBaseUrl = prefixUrl + piwikBaseUrl + "/?" + MODULE_KEY + "API" + "&" + METHOD_KEY + "VisitsSummary.getUniqueVisitors" + "&" + ID_SITE_KEY + idSite + "&" + DATE_KEY + "last31" + "&" + PERIOD_KEY + "day" + "&" + EXPANDED_KEY + "1" + "&" + FORMAT_KEY + "json" + "&" + TOKEN_AUTH_KEY + token;
        return piwikMarketingCampaignBaseUrl;
    }

}
