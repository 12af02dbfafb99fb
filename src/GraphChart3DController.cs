using System.Collections.Generic;
using ChartAndGraph;
using UnityEngine;

public class GraphChart3DController : MonoBehaviour
{
    public GameObject barChartPrefab;
    WorldSpaceBarChart worldBarChart;
    public GameObject graphChartPrefab;
    WorldSpaceGraphChart worldGraphChart;
    public Material material;

    static GraphChart3DController _instance;

    /// <summary>
    /// The last instance to wake becomes Instance.
    /// </summary>
    void Awake() {
        _instance = this;
    }

    public static GraphChart3DController Instance {
        get {
            return _instance;
        }
    }

    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// Instantiate must run before the matching Init or Show call, which use the stored chart
    /// without a null check.
    /// </summary>
    public void InstantiateBarChart()
    {
        var barchartSpace = Instantiate(barChartPrefab, transform);
        worldBarChart = barchartSpace.GetComponent<WorldSpaceBarChart>();
    }
    public void InstantiateGraphChart()
    {
        var graphchartSpace = Instantiate(graphChartPrefab, transform);
        worldGraphChart = graphchartSpace.GetComponent<WorldSpaceGraphChart>();
    }

    /// <summary>
    /// Assumes InstantiateBarChart was called. At least 4 keeps the Y axis from being too short for
    /// small data, e.g. a maximum of 2 gives a 0 to 4 axis with 4 divisions.
    /// </summary>
    public void InitBarChart(AnalyticType analyticType, List<BarChartData> barChartData)
    {
        // find max value in barChartData
        var maxValue = GetMaxValue(barChartData);

        // this will change Vertical Axis
        // change Y axis according to type and max
        if (maxValue < 4) {
            maxValue = 4;
        }

        // Clears old values and groups so that reusing the chart does not stack data.
        worldBarChart.DataSource.ClearValues();
        worldBarChart.DataSource.ClearGroups();
        var group = "Chart";
        worldBarChart.DataSource.AddGroup(group);
        // maximum value of the data you provide (if it is different from the actual maximum)
        worldBarChart.DataSource.AutomaticMaxValue = false;
        worldBarChart.DataSource.MaxValue = maxValue;
        // division of Y axis e.g. 1 would mean 0,1,2,3 etc. 2 would mean 0,2,4,6 etc. 4 would mean 0,4,8,12 etc.
        worldBarChart.gameObject.GetComponent<VerticalAxis>().MainDivisions.Total = GetDivision(maxValue);

        if (analyticType == AnalyticType.SALES_AMOUNT)
        {
            // If the item is a value, it will be prefixed by this string.
            worldBarChart.gameObject.GetComponent<ItemLabels>().TextFormat.Prefix = "$";
            // The font size of the item labels.
            worldBarChart.gameObject.GetComponent<ItemLabels>().FontSize = 6;
        }

        // Show 10 bars maximum
        var displayBarCount = 10;
        // Only the first ten entries are drawn, in list order; an empty list draws no bars.
        if (barChartData.Count < displayBarCount)
        {
            displayBarCount = barChartData.Count;
        }

        for (int i = 0; i < displayBarCount; i++)
        {
            // add category this will change Horizontal Axis
            worldBarChart.DataSource.AddCategory("" + (i + 1), material);
            worldBarChart.DataSource.SetValue("" + (i + 1), group, barChartData[i].value);
        }

        // The collected names are not passed to the chart.
        List<string> labels = new List<string>();
        foreach (var item in barChartData)
        {
            labels.Add(item.name);
        }
    }

    public void ShowBarChart()
    {
        worldBarChart.gameObject.SetActive(true);
    }

    /// <summary>
    /// Destroys the chart instead of hiding it, so it must be instantiated again before the next
    /// show.
    /// </summary>
    public void HideBarChart()
    {
        if (worldBarChart != null && worldBarChart.gameObject != null)
        {
            Destroy(worldBarChart.gameObject);
        }
    }

    public void ShowGraphChart()
    {
        worldGraphChart.gameObject.SetActive(true);
    }

    public void HideGraphChart()
    {
        if (worldGraphChart != null && worldGraphChart.gameObject != null)
        {
            Destroy(worldGraphChart.gameObject);
        }
    }

    public void HideCharts() {
        HideBarChart();
        HideGraphChart();
    }

    /// <summary>
    /// Skipped when no graph chart exists. Points are dated one day apart starting now.
    /// </summary>
    public void InitGraphChart(List<BarChartData> barChartData)
    {
        if (worldGraphChart == null)
        {
            return;
        }
        
        const string CategoryName = "Player 1";

        // find max value in barChartData
        var maxValue = GetMaxValue(barChartData);
        List<Vector2> points = new List<Vector2>();
        worldGraphChart.DataSource.StartBatch();
        worldGraphChart.DataSource.ClearCategory("Player 1");
        // division of Y axis e.g. 1 would mean 0,1,2,3 etc. 2 would mean 0,2,4,6 etc. 4 would mean 0,4,8,12 etc.
        worldGraphChart.gameObject.GetComponent<VerticalAxis>().MainDivisions.Total = GetDivision(maxValue);
        var count = 0f;
        Debug.Log("barChartData.Count: " + barChartData.Count);
        // Stops before the last entry, so four entries plot three points and a one-entry list
        // plots none.
        for (int i = 0; i < barChartData.Count - 1; i++)
        {
            // add category this will change Horizontal Axis
            worldGraphChart.DataSource.AddPointToCategory(CategoryName, System.DateTime.Now + System.TimeSpan.FromDays(count), barChartData[i].value);
            points.Add(new Vector2(count, barChartData[i].value));
            count++;
        }

        worldGraphChart.DataSource.EndBatch();
        worldGraphChart.gameObject.SetActive(true);
    }

    /// <summary>
    /// Rounds each value up and never returns below 1; for example 3.2 and 7.01 give 8, and an
    /// empty list gives 1.
    /// </summary>
    int GetMaxValue(List<BarChartData> barChartData) {
        int maxValue = 1;
        foreach (var item in barChartData) {
            // convert
            var value = (int)System.Math.Ceiling(item.value);
            if (value > maxValue) {
                maxValue = value;
            }
        }

        return maxValue;
    }

    /// <summary>
    /// Caps divisions at 10; for example 7 gives 7 and 250 gives 10.
    /// </summary>
    int GetDivision(int maxValue) {
        var divisionValue = 10;
        // if less than maxValue, back to 1
        if (maxValue <= 10) {
            divisionValue = maxValue;
        }

        return divisionValue;
    }

    public WorldSpaceBarChart GetWorldSpaceBarChart() {
        return worldBarChart;
    }

}
