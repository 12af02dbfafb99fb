/*
 * Draws one analytic report that an earlier popup has already fetched. OnStartPopup reads the
 * report type and raw response text, plus optional extra text, from the bundle. It builds the
 * handler list and lets the matching handler turn the text into BarChartData. Most-viewed products
 * go to the 3D graph chart. Every other type goes to the 3D bar chart, with its bars filtered and
 * sorted. When the parsed data has no positive value, the popup closes and shows a warning toast.
 * Bar taps come back through the static Instance and show the name of the tapped item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Piwik detail popup.
/// </summary>
public class AnalyticCenterBarDetailPopup : BasePopup
{

    // Public Types

    public CanvasBarChart cnvBarChart;

    public GraphAnalyticsInitializer analyticsGraph;

    public List<Material> barMaterialList;

    public InfoBox infoBox;

    public Text title;

    // Private Types
    private List<BarChartBaseHandler> chartDataHandlers;

    /// <summary>
    /// Report type taken from the bundle; the title lookup at the end of VisualizeData reads this
    /// field.
    /// </summary>
    private AnalyticType anatyticType;

    /// <summary>
    /// List of parsed entries. OnBarClick indexes into it, so it has to stay in the same order as
    /// the drawn bars.
    /// </summary>
    private List<BarChartData> barChartData;

    public Text clickDescritpion;

    // Singleton

    private static AnalyticCenterBarDetailPopup _instance;

    /// <summary>
    /// Set by Awake to the most recently awakened popup. BarChartClick reaches OnBarClick through
    /// it.
    /// </summary>
    public static AnalyticCenterBarDetailPopup Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Joins a primary response and an additional response into one string. AnalyticCenterPopup
    /// uses the same character when it checks data before opening this popup.
    /// </summary>
    public static char DATA_SEPARATOR = '*';

    private string groupName = "Most Viewed Products";

    // Public Methods

    public override void OnStartPopup(Bundle bundle)
    {
        // Set before the base call runs, so the flag is already in place during base start-up.
        isInnerPopup = true;

        base.OnStartPopup(bundle);

        // Must run before VisualizeData, which loops over chartDataHandlers to find the parser for
        // the type.
        InitDataHandlers();

        if (bundle != null)
        {
            // Both keys are required. Without them nothing is parsed or drawn.
            if (bundle.IsContainKey("analytic_detail_piwik_type_bundle_key") && bundle.IsContainKey("analytic_detail_piwik_data_bundle_key"))
            {

                anatyticType = (AnalyticType)bundle.GetValueObject("analytic_detail_piwik_type_bundle_key");
                string data = bundle.GetValueStr("analytic_detail_piwik_data_bundle_key");

                if (bundle.IsContainKey("analytic_detail_piwik_aditional_data_bundle_key"))
                {

                    // With primary "A" and additional "B" the handler gets "A*B", the reverse of
                    // the split AnalyticCenterPopup made before opening this popup.
                    data = data + DATA_SEPARATOR + bundle.GetValueStr("analytic_detail_piwik_aditional_data_bundle_key");

                }

                VisualizeData(anatyticType, data);

            }
        }

    }

    void OnEnable()
    {
    }

    // Piwik data handlers

    void InitDataHandlers()
    {
        
        chartDataHandlers = GetChartHandler();
        
    }

    /// <summary>
    /// Builds a new list of seven handlers, each tagged with the AnalyticType it parses. The list
    /// is static, so AnalyticCenterPopup can run the same parsing to check data before this popup
    /// opens.
    /// </summary>
    public static List<BarChartBaseHandler> GetChartHandler() {

        List<BarChartBaseHandler> ret = new List<BarChartBaseHandler>();

        MostViewProductsHandler mostViewProductHandler = new MostViewProductsHandler();
        mostViewProductHandler.analyticType = AnalyticType.MOST_VIEWED_PRODUCTS;
        ret.Add(mostViewProductHandler);

        TopVisitingCountriesHandler topVisitingCountriesHandler = new TopVisitingCountriesHandler();
        topVisitingCountriesHandler.analyticType = AnalyticType.TOP_VISITING_COUNTRIES;
        ret.Add(topVisitingCountriesHandler);

        BestPerformingMarketingHandler bestPerformingMarketingHandler = new BestPerformingMarketingHandler();
        bestPerformingMarketingHandler.analyticType = AnalyticType.BEST_MARKETING_ACTIONS;
        ret.Add(bestPerformingMarketingHandler);

        TrafficSourceHandler trafficSourceHandler = new TrafficSourceHandler();
        trafficSourceHandler.analyticType = AnalyticType.TRAFFIC_SOURCES;
        ret.Add(trafficSourceHandler);

        SalesAmountHandler salesAmountHandler = new SalesAmountHandler();
        salesAmountHandler.analyticType = AnalyticType.SALES_AMOUNT;
        ret.Add(salesAmountHandler);

        TopSalesHandler topSalesHandler = new TopSalesHandler();
        topSalesHandler.analyticType = AnalyticType.TOP_SALES;
        ret.Add(topSalesHandler);

        NumberUniqueUserHandler nOfUniqueUserHandler = new NumberUniqueUserHandler();
        nOfUniqueUserHandler.analyticType = AnalyticType.NUMBER_OF_UNIQUE_VISITORS;
        ret.Add(nOfUniqueUserHandler);


        return ret;

    }

    // Data visualization

    void VisualizeData(AnalyticType analyticType, string data) {

        // All handlers are checked and the last one that matches wins. Each type appears once in
        // GetChartHandler, so at most one matches. With no match the field keeps its earlier
        // value.
        foreach(BarChartBaseHandler handler in chartDataHandlers) {

            if (handler.analyticType == analyticType) {

                barChartData = handler.GetBarChartValues(data);

            }

        }

        if (analyticType == AnalyticType.MOST_VIEWED_PRODUCTS)
        {

            // Needs at least one entry with a value above zero. An empty list, or one with only
            // zero or negative values, takes the else branch.
            if (barChartData != null && barChartData.Count > 0 && IsHasValueNot0(barChartData))
            {

                // Appends the last entry a second time before the graph chart is built, so three
                // parsed entries reach InitGraphChart as four.
                barChartData.Add(barChartData[barChartData.Count - 1]);

                GraphChart3DController.Instance.InstantiateGraphChart();

                GraphChart3DController.Instance.InitGraphChart(barChartData);

                GraphChart3DController.Instance.ShowGraphChart();
            }
            else
            {

                ScreenController.Instance.HideCurrentPopup(true);

                ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.analytic_data_for_chart_not_found_txt, SFErrorType.warning);

            }

        }
        else
        {

            // Every type other than most-viewed products is drawn as a bar chart.
            VisualizeIntoBarChart(analyticType, barChartData);

        }

        //Update Title Text
        title.text = GetGroupNameByType (anatyticType);
    }

    void VisualizeIntoBarChart(AnalyticType analyticType, List<BarChartData> barChartData)
    {

        if (barChartData != null && barChartData.Count > 0 && IsHasValueNot0(barChartData))
        {

            // Sales amount skips filtering and sorting. Its bars keep the handler's order, and
            // zero values stay, matching the unchanged field that OnBarClick reads.
            if (analyticType != AnalyticType.SALES_AMOUNT)
            {

                // Filtering and sorting make a new list; the field that OnBarClick indexes takes it
                // too, so bar i names item i.
                barChartData = barChartData.Where<BarChartData>(r => r.value > 0).ToList();
                barChartData = this.barChartData = barChartData.OrderByDescending<BarChartData, float>(p => p.value).ToList<BarChartData>();

            }

            InitBarChart(analyticType, barChartData);


            cnvBarChart.gameObject.SetActive(true);

        }
        else
        {

            ScreenController.Instance.HideCurrentPopup(true);

            ScreenController.Instance.toast.ShowToast(I2.Loc.ScriptLocalization.analytic_data_for_chart_not_found_txt, SFErrorType.warning);

        }

    }

    /// <summary>
    /// Resets the hint text to the tap prompt, then creates and fills the 3D bar chart. Showing it
    /// is left to WaitShowBar.
    /// </summary>
    public void InitBarChart(AnalyticType analyticType, List<BarChartData> barChartData)
    {

        clickDescritpion.text = I2.Loc.ScriptLocalization.analytic_center_popup_tap_bar;

        // Draw 3D Chart
        GraphChart3DController.Instance.InstantiateBarChart();
        GraphChart3DController.Instance.InitBarChart(analyticType, barChartData);
        StartCoroutine(WaitShowBar());
    }

    IEnumerator WaitShowBar()
    {

        // ShowBarChart runs one second after InitBarChart returns.
        yield return new WaitForSeconds(1.0f);
        GraphChart3DController.Instance.ShowBarChart();
    }

    int RoundUp(int toRound)
    {

        return 10 - (toRound % 10) + toRound;
    }

    string GetGroupNameByType(AnalyticType type)
    {
        string tempName = string.Empty;

        switch(type) {

        case AnalyticType.MOST_VIEWED_PRODUCTS:
            
            tempName = I2.Loc.ScriptLocalization.analytic_most_view_title_above_report; 

            break;

        case AnalyticType.TOP_VISITING_COUNTRIES:
            
            tempName = I2.Loc.ScriptLocalization.analytic_top_visiting_title_above_report; 

            break;

        case AnalyticType.BEST_MARKETING_ACTIONS:

            tempName = I2.Loc.ScriptLocalization.analytic_best_marketing_title_above_report; 

            break;

        case AnalyticType.TRAFFIC_SOURCES:
            
            tempName = I2.Loc.ScriptLocalization.analytic_traffic_source_title_above_report; 

            break;

        case AnalyticType.SALES_AMOUNT:
            
            tempName = I2.Loc.ScriptLocalization.analytic_salse_amount_title_above_report; 

            break;

        case AnalyticType.TOP_SALES:

            tempName = I2.Loc.ScriptLocalization.analytic_top_sales_title_above_report;

            break;

        case AnalyticType.NUMBER_OF_UNIQUE_VISITORS:

            tempName = I2.Loc.ScriptLocalization.analytic_number_of_unique_title_above_report;

            break;

        }

        return tempName;
    }

    /// <summary>
    /// Returns true when any entry has a value above zero. For values 0, 0, 4 it returns true; for
    /// an empty list it returns false.
    /// </summary>
    public static bool IsHasValueNot0(List<BarChartData> barChartData)
    {
        
        float largestValue = 0;

        foreach (BarChartData data in barChartData)
        {

            if (data.value > 0)
            {

                largestValue = data.value;

            }

        }

        if (largestValue > 0)
        {
            return true;
        }

        return false;
        
    }

    /// <summary>
    /// Counts entries with a value above zero. For values 0, 5, 2 it returns 2.
    /// </summary>
    public static int GetCountValuesNot0(List<BarChartData> barChartData)
    {

        int valuesNot0Count = 0;

        foreach (BarChartData data in barChartData)
        {

            if (data.value > 0)
            {

                valuesNot0Count++;

            }

        }

        return valuesNot0Count;

    }

    // Event Methods
    public void OnBarClick(int item)
    {

       // The index comes from BarChartClick, already converted to zero-based. It must be inside
       // barChartData.
       clickDescritpion.text = barChartData [item].name;

    }

    // UI Events

    /// <summary>
    /// Raises the close button event.
    /// </summary>
    public void OnClosePopup()
    {

        // Hides all 3D charts before the popup closes.
        GraphChart3DController.Instance.HideCharts();

        ScreenController.Instance.HideCurrentPopup(true);

    }
}
