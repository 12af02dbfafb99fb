/*
 * Main analytics hub. OnStartPopup deserializes the shop and Piwik settings JSON from the bundle.
 * A tap on a ChartItem calls OnItemClick, which stores the report type and fetches one or two
 * URLs. ParsePiwikResponse runs the same handler parsing the detail popup uses. Only when that
 * parsing finds positive values does it open AnalyticCenterBarDetailPopup with the raw text.
 * Otherwise it shows a warning toast. The same shopResponse object is shared with
 * AnalyticTrackKeysPopup through OnAnalyticsConnect and GetShopResponse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// Piwik popup.
/// </summary>
public class AnalyticCenterPopup : BasePopup
{

    // Private Types

    private GetShopResponse shopResponse;

    /// <summary>
    /// Set by OnItemClick and read later when the asynchronous response arrives, so it names the
    /// report that was last requested.
    /// </summary>
    private AnalyticType analyticType;

    private GetRefBookPiwikResponse piwikResponse;

    // Singleton

    private static AnalyticCenterPopup _instance;

    public static AnalyticCenterPopup Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
    }

    // Public Methods

    
    public override void OnStartPopup(Bundle bundle)
    {

        if (bundle != null)
        {
            // Both JSON strings are required. Without them shopResponse and piwikResponse stay
            // unset, and OnItemClick cannot build URLs.
            if (bundle.IsContainKey("store_building_piwik_bundle_key") && bundle.IsContainKey("analitic_piwik_center_bundle_key"))
            {

                ParseData(bundle);

            }

        }

        // Reports the visit before the base popup start-up.
        RestController.Instance.GameWorkdTrackAction(111.ToString(),"game_internal_visit");
        base.OnStartPopup(bundle);

    }

    public override void OnOpenAnimationEnd()
    {

        base.OnOpenAnimationEnd();

        TutorialController.Instance.ShowTutorialById("analytics_center_");

    }

    public void ParseData(Bundle bundle)
    {

        string shopStr = bundle.GetValueStr("store_building_piwik_bundle_key");
        string piwikStr = bundle.GetValueStr("analitic_piwik_center_bundle_key");
        // Deserialized with Newtonsoft.Json. Both objects are read by every later URL build.
        shopResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<GetShopResponse>(shopStr);
        piwikResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<GetRefBookPiwikResponse>(piwikStr);

    }

    /// <summary>
    /// Raises the close button event.
    /// </summary>
    public void OnClosePopup()
    {

        ScreenController.Instance.HideCurrentPopup(true);
                // Closing the hub also asks the server for a fresh user balance.
                EconomyController.Instance.RefreshUserBalanceFromServer(null);

    }

    public void LoadAnalyticData(string url, Dictionary<string, string> headers)
    {

        // Logs only the part before '?', so query values such as the auth token stay out of the
        // log.
        Debug.Log("url: " + (url != null ? url.Split('?')[0] : null));

        ScreenController.Instance.ShowLoader();

        // The loader shown above is hidden in ParsePiwikResponse on success. On failure the
        // exception is cast to WWWErrorException and passed to the shared response handler.
        ObservableWWW.Get(url, headers)
            .Subscribe(
            x =>
            {

                ParsePiwikResponse(x, null);

            }, ex => {


                RestController.Instance.responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);

            }
            );

    }

    public void LoadPerformData(string firstUrl, string secondUrl)
    {

        ScreenController.Instance.ShowLoader();

        // WhenAll waits for both requests and returns their texts in argument order.
        // ObserveOnMainThread delivers the results on Unity's main thread.
        var requests = Observable.WhenAll(
             ObservableWWW.Get(firstUrl),
             ObservableWWW.Get(secondUrl)

            )
            .ObserveOnMainThread();

        requests.Subscribe(
            xs =>
            {

                Debug.Log(xs[0]);
                Debug.Log(xs[1]);

                // The first URL is the primary data and the second is the additional data.
                ParsePiwikResponse(xs[0], xs[1]);

            }, ex => {

                ScreenController.Instance.HideLoader();

                ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.warning);

            }
            );
    }

    public void ParsePiwikResponse(string response, string additionalResponse)
    {

        // Hides the loader first, so it closes whether or not data is found.
        ScreenController.Instance.HideLoader();

        Debug.Log("response: " + response);


        if (additionalResponse != null)
        {

            // The two texts are joined for the check, the same way the detail popup joins them.
            // For "A" and "B" the check sees "A*B"; the Replace below turns it back into "A".
            response = response + AnalyticCenterBarDetailPopup.DATA_SEPARATOR + additionalResponse;

        }

        if (IsDataForBarChartsAvailable(analyticType, response))
        {

            Bundle bundle = new Bundle();

            if (additionalResponse != null)
            {

                response = response.Replace(AnalyticCenterBarDetailPopup.DATA_SEPARATOR + additionalResponse, string.Empty);

                bundle.AddKey("analytic_detail_piwik_aditional_data_bundle_key", additionalResponse);

            }

            bundle.AddKey("analytic_detail_piwik_id_bundle_key", shopResponse.data.shop.piwik_id);
            bundle.AddKey("analytic_detail_piwik_domain_bundle_key", piwikResponse.data.settings.PIWIK_DOMAIN);
            bundle.AddKey("analytic_detail_piwik_key_bundle_key", piwikResponse.data.settings.PIWIK_KEY);
            // The detail popup reads the type and data keys to pick its handler and parse.
            bundle.AddKey("analytic_detail_piwik_type_bundle_key", analyticType);
            bundle.AddKey("analytic_detail_piwik_data_bundle_key", response);

            ScreenController.Instance.ShowPopupOnMapOver("AnalyticCenterBarDetailPopup", bundle);

        }
        else
        {

            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.analytic_data_for_chart_not_found_txt, SFErrorType.warning);

        }



    }

    public void OnItemClick(AnalyticType type)
    {

        // Stored before any request starts, because the response callbacks read the field, not
        // this parameter.
        this.analyticType = type;

        string url = string.Empty;

        // Needs ParseData to have run; both responses are dereferenced here for every type.
        string id = shopResponse.data.shop.piwik_id;
        string key = piwikResponse.data.settings.PIWIK_KEY;

        switch (type)
        {
            case AnalyticType.MOST_VIEWED_PRODUCTS:

                url = PiwikUrlConstructor.GetMostViewProductUrl(piwikResponse.data.settings.PIWIK_DOMAIN, id, key);

                LoadAnalyticData(url, null);

                break;

            case AnalyticType.TOP_VISITING_COUNTRIES:

                url = PiwikUrlConstructor.GetTopVisitingCoutriesUrl(piwikResponse.data.settings.PIWIK_DOMAIN, id, key);

                LoadAnalyticData(url, null);

                break;

            case AnalyticType.BEST_MARKETING_ACTIONS:

                LoadPerformData(PiwikUrlConstructor.GetBestPerformMarketingCmpUrl(piwikResponse.data.settings.PIWIK_DOMAIN, id, key),
                    PiwikUrlConstructor.GetBestPerformMarketingVisitorsUrl(piwikResponse.data.settings.PIWIK_DOMAIN, id, key));

                break;

            case AnalyticType.TRAFFIC_SOURCES:

                LoadPerformData(PiwikUrlConstructor.GetTrafficSourceSocialUrl(piwikResponse.data.settings.PIWIK_DOMAIN, id, key),
                    PiwikUrlConstructor.GetTrafficSourceVisitorUrl(piwikResponse.data.settings.PIWIK_DOMAIN, id, key));

                break;

            case AnalyticType.SALES_AMOUNT:

                // Sales amount and top sales come from the app's own server with default
                // authorization headers, not from Piwik.
                LoadAnalyticData(URLHelper.GetAnalyticSalesAmountURL(), URLHelper.GetDefaultAuthoriazationHeaders());

                break;
            case AnalyticType.TOP_SALES:

                LoadAnalyticData(URLHelper.GetAnalyticTopSalesURL(), URLHelper.GetDefaultAuthoriazationHeaders());

                break;
            case AnalyticType.NUMBER_OF_UNIQUE_VISITORS:

                url = PiwikUrlConstructor.GetNumberOfUniqueVisitorsUrl(piwikResponse.data.settings.PIWIK_DOMAIN, id, key);

                LoadAnalyticData(url, null);

                break;

        }

    }


    private bool IsDataForBarChartsAvailable(AnalyticType type, string data)
    {
        // Any response containing the text "error", case-sensitive, counts as no data.
        if (data.Contains("error"))
        {
            return false;
        }
        List<BarChartData> barChartData = null;

        // Looks up the handler the same way VisualizeData does, so this check matches what the
        // detail popup will draw.
        foreach (BarChartBaseHandler handler in AnalyticCenterBarDetailPopup.GetChartHandler())
        {

            if (handler.analyticType == analyticType)
            {

                barChartData = handler.GetBarChartValues(data);

            }

        }


        // Data is available only when parsing gives at least one entry with a value above zero.
        if (barChartData != null && barChartData.Count > 0 && AnalyticCenterBarDetailPopup.IsHasValueNot0(barChartData))
        {

            if (type == AnalyticType.MOST_VIEWED_PRODUCTS)
            {

                int valuesNot0Count = AnalyticCenterBarDetailPopup.GetCountValuesNot0(barChartData);

                if (valuesNot0Count < 1)
                {

                    ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.analytic_data_for_chart_not_found_txt, SFErrorType.warning);

                    return false;

                }

            }


            return true;

        }
        else
        {

            return false;

        }


    }

    /// <summary>
    /// Raises the analytics connect event.
    /// </summary>
    public void OnAnalyticsConnect()
    {

        Bundle bundle = new Bundle();

        // Passes the shopResponse object itself, so ids saved in the keys popup also update this
        // hub's copy.
        bundle.AddKey("analytics_track_shop_ids_bundle_key", shopResponse);

        ScreenController.Instance.ShowPopupOnMapOver("AnalyticTrackKeysPopup", bundle);

    }

    /// <summary>
    /// Gets the shop response.
    /// </summary>
    /// <returns>The shop response.</returns>
    public GetShopResponse GetShopResponse() {

        // Returns the shared instance, not a copy. AnalyticTrackKeysPopup writes saved ids into
        // it.
        return shopResponse;

    }

}
