/*
 * Builds traffic-source bars from two JSON parts joined by
 * AnalyticCenterBarDetailPopup.DATA_SEPARATOR. The first part gives one bar per social source; the
 * second adds a single "Direct linking" bar.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class TrafficSourceHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		List<string> parts = data.Split(AnalyticCenterBarDetailPopup.DATA_SEPARATOR).ToList();
		List<BarChartData> bars = new List<BarChartData>();
		// Fewer than two parts means no separator was found, so nothing is parsed.
		if (parts.Count <= 1)
		{
			return bars;
		}
		string socialJson = parts[0];
		string visitsJson = parts[1];
		List<TrafficSourceSocialResponse> socialRows = JsonConvert.DeserializeObject<List<TrafficSourceSocialResponse>>(socialJson);
		TrafficSourceVisitsResponse trafficSourceVisitsResponse = JsonConvert.DeserializeObject<TrafficSourceVisitsResponse>(visitsJson);
		if (socialRows.Count > 0)
		{
			foreach (TrafficSourceSocialResponse item in socialRows)
			{
				BarChartData barChartData = new BarChartData();
				barChartData.name = item.label;
				barChartData.value = item.nb_visits;
				bars.Add(barChartData);
			}
		}
		// The direct bar always comes last, and only when its visit count is above zero; a missing
		// or zero count adds no bar.
		if (trafficSourceVisitsResponse != null && trafficSourceVisitsResponse.value > 0)
		{
			BarChartData directBar = new BarChartData();
			directBar.name = "Direct linking";
			directBar.value = trafficSourceVisitsResponse.value;
			bars.Add(directBar);
		}
		return bars;
	}
}
