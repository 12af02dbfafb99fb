using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// Social-source rows from the first part become bars, and the visit count from the second part
/// becomes a trailing "Direct linking" bar.
/// </summary>
public class TrafficSourceHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		List<string> list = data.Split(AnalyticCenterBarDetailPopup.DATA_SEPARATOR).ToList();
		List<BarChartData> list2 = new List<BarChartData>();
		if (list.Count <= 1)
		{
			return list2;
		}
		string text = list[0];
		string text2 = list[1];
		List<TrafficSourceSocialResponse> list3 = JsonConvert.DeserializeObject<List<TrafficSourceSocialResponse>>(text);
		TrafficSourceVisitsResponse trafficSourceVisitsResponse = JsonConvert.DeserializeObject<TrafficSourceVisitsResponse>(text2);
		if (list3.Count > 0)
		{
			foreach (TrafficSourceSocialResponse item in list3)
			{
				BarChartData barChartData = new BarChartData();
				barChartData.name = item.label;
				barChartData.value = item.nb_visits;
				list2.Add(barChartData);
			}
		}
		// The direct bar is added only when the value is positive, so a zero does not show as an
		// empty bar.
		if (trafficSourceVisitsResponse != null && trafficSourceVisitsResponse.value > 0)
		{
			BarChartData barChartData2 = new BarChartData();
			barChartData2.name = "Direct linking";
			barChartData2.value = trafficSourceVisitsResponse.value;
			list2.Add(barChartData2);
		}
		return list2;
	}
}
