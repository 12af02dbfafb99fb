/*
 * Shows one analytic report inside the popup. For traffic sources and unique visitors, ParseData
 * builds a Piwik ImageGraph URL from the bundle's id, domain and key. LoadLogoImageCoroutine then
 * downloads the PNG into analyticPiwikImage. For sales amount, ParseData sends a REST request, and
 * OnAnalyticsAmountResponse fills salesAmountLayer with four counts. If the object is inactive
 * when ParseData runs, loading is deferred through needUpdateWhenEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Piwik detail popup.
/// </summary>
public class AnalyticCenterDetailPopup : BasePopup {

	// Public Types

	public Text titleText;

	public Image analyticPiwikImage;

    public SalesAmountLayer salesAmountLayer;

	// Private Types

	private AnalyticType analyticType;

	/// <summary>
	/// Set when ParseData runs on an inactive object, since Unity cannot start a coroutine on an
	/// inactive GameObject.
	/// </summary>
	private bool needUpdateWhenEnable;

	private string url;

	/// <summary>
	/// The URL begins as baseUrl + domain + basePiwikParams + id. Each report type then appends its
	/// own query pairs from the keys and values below.
	/// </summary>
	private string baseUrl = "https://";
	private string basePiwikParams = "/?module=API&method=ImageGraph.get&idSite=";
	private string periodParamKey = "&period=";
	private string dateParamKey = "&date=";
	private string graphParamKey = "&graphType=";
	private string apiModuleParamKey = "&apiModule=";
	private string limitParamKey = "&filter_limit=";
	private string tokenParamKey = "&token_auth=";
	private string widthParamKey = "&width=";
	private string heightParamKey = "&height=";
	private string columnParamKey = "&column=";
	private string colorParamKey = "&colors=";

	/// <summary>
	/// Values for the query keys above: the period, date range, graph type, API module, row limit,
	/// image size (500 by 350), plotted column and bar colour.
	/// </summary>
	private string dayPeriodStr = "day"; 
	private string mounthPeriodStr = "month";
	private string todayDateStr = "today";
	private string previousDateStr = "previous30";
	private string horizontalBarGraphStr = "horizontalBar";
	private string evolutuinGraphStr = "evolution";
	private string referApiStr = "Referrers";
	private string visitApiStr = "VisitsSummary";
	private string firstLimitStr = "10";
	private string secondLimitStr = "100";
	private string widthStr = "500";
	private string heightStr = "350";
	private string columnStr = "nb_uniq_visits";
	private string colorStr1 = "2c8fff";

	// Public Methods

    /// <summary>
    /// On start popup.
    /// </summary>
    /// <param name="bundle">Bundle.</param>
	public override void OnStartPopup (Bundle bundle)
	{

		if (bundle!=null) {

			if (bundle.IsContainKey ("analytic_detail_piwik_id_bundle_key") && bundle.IsContainKey ("analytic_detail_piwik_domain_bundle_key") && bundle.IsContainKey ("analytic_detail_piwik_key_bundle_key") && bundle.IsContainKey ("analytic_detail_piwik_type_bundle_key")) {

			}

		}
		
	}

	/// <summary>
	/// Parse data.
	/// </summary>
	/// <param name="bundle">Bundle.</param>
	public void ParseData(Bundle bundle) {

		// Cleared first so that a failed bundle read leaves no URL from an earlier report.
		url = null;

		string id = bundle.GetValueStr ("analytic_detail_piwik_id_bundle_key");
		Debug.Log ("id: " + id);
		string domain = bundle.GetValueStr ("analytic_detail_piwik_domain_bundle_key");
		Debug.Log ("domain: " + domain);
		string key = bundle.GetValueStr ("analytic_detail_piwik_key_bundle_key");
		// Logs only whether the key is set, never its value, because the key is sent in the URL as
		// token_auth.
		Debug.Log ("key: " + (string.IsNullOrEmpty (key) ? "empty" : "set"));
		url = baseUrl + domain + basePiwikParams + id;

		analyticType = (AnalyticType)bundle.GetValueObject ("analytic_detail_piwik_type_bundle_key");


		switch (analyticType) {

		case AnalyticType.TRAFFIC_SOURCES:

			// Traffic sources: a horizontal bar image of Referrers.getAll for the month to today,
			// limited to 10 rows.
			url = url + periodParamKey + mounthPeriodStr + dateParamKey + todayDateStr + graphParamKey + horizontalBarGraphStr + apiModuleParamKey + referApiStr + limitParamKey + firstLimitStr + tokenParamKey + key + widthParamKey + widthStr + heightParamKey + heightStr + columnParamKey + columnStr + colorParamKey + colorStr1 + "&apiAction=getAll";

			Debug.Log ("TRAFFIC_SOURCES");

			break;

		case AnalyticType.NUMBER_OF_UNIQUE_VISITORS:

			// Unique visitors: an evolution graph of VisitsSummary.get per day over the previous
			// 30 days, limited to 100 rows.
			url = url + periodParamKey + dayPeriodStr + dateParamKey + previousDateStr + graphParamKey + evolutuinGraphStr + apiModuleParamKey + visitApiStr + limitParamKey + secondLimitStr + tokenParamKey + key + widthParamKey + widthStr + heightParamKey + heightStr + columnParamKey + columnStr + colorParamKey + colorStr1 + "&apiAction=get";

			Debug.Log ("NUMBER_OF_UNIQUE_VISITORS");

			break;

		case AnalyticType.SALES_AMOUNT:

			Debug.Log ("SALES_AMOUNT");

			// Sales amount uses the app's own REST call instead of an image. LoadImage skips this
			// type.
			RestController.Instance.GetSalesAmountRequest();

			break;

		}

        // Loads now if the object is active. Otherwise it only records that an update is pending.
        if (gameObject.activeSelf)
        {

            LoadImage();

        }
        else
        {

            needUpdateWhenEnable = true;

        }

	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable() {
		
		// Detaches the sales amount handler from RestEvents when the popup is disabled. Removing a
		// handler that was never added does nothing.
		RestEvents.Instance.getAnalyticSalesAmountResponseAction -= OnAnalyticsAmountResponse;

	}

    /// <summary>
    /// Raises the analytics amount response event.
    /// </summary>
    /// <param name="response">Response.</param>
    public void OnAnalyticsAmountResponse(GetAnaliticSalesAmountResponse response)
    {

        // Each count is turned into a string by appending it to string.Empty, then all four are
        // passed to the layer in this order.
        string nof24h = string.Empty + response.data.sales_amount.nof_24h;
        string nof30days = string.Empty + response.data.sales_amount.nof_30days;
        string nof90days = string.Empty + response.data.sales_amount.nof_90days;
        string lifeTimeDays = string.Empty + response.data.sales_amount.nof_lifetime;

        salesAmountLayer.gameObject.SetActive(true);

        salesAmountLayer.SetUiDataS(nof24h, nof30days, nof90days, lifeTimeDays);

    }

    /// <summary>
    /// Loads the image.
    /// </summary>
    private void LoadImage()
    {

        // Only image-based reports load a picture, and only once ParseData has produced a URL.
        if (analyticType != AnalyticType.SALES_AMOUNT)
        {

            if (url != null)
            {

                StartCoroutine(LoadLogoImageCoroutine(url));

            }
          
        }

    }

    // UI Events

    /// <summary>
    /// Raises the close button event.
    /// </summary>
    public void OnClosePopup()
    {

		ScreenController.Instance.HideCurrentPopup (true);

    }

    // Coroutine

    IEnumerator LoadLogoImageCoroutine (string url) {	

		// Yielding the WWW object suspends the coroutine until the download finishes.
		WWW www = new WWW (url);

		yield return www;

		if(www.error == null)
		{

            // Runs only when the download had no error. The pivot (0, 0) anchors the sprite at its
            // bottom-left corner.
            analyticPiwikImage.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));

		}

        // Cleanup runs whether or not the download failed: the texture is destroyed, the request
        // disposed, and unused assets unloaded.
        DestroyImmediate(www.texture);
        www.Dispose();
        Resources.UnloadUnusedAssets();

	}

}
