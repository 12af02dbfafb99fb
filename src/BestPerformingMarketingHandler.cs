/*
 * Builds bar-chart data for marketing campaigns. The input holds two JSON parts joined by
 * AnalyticCenterBarDetailPopup.DATA_SEPARATOR, and each campaign in the first part becomes one
 * bar, named by its label, with its visit count as the value.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class BestPerformingMarketingHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		List<string> parts = data.Split(AnalyticCenterBarDetailPopup.DATA_SEPARATOR).ToList();
		List<BarChartData> bars = new List<BarChartData>();
		// Input without a separator yields one part, so an empty list is returned before any
		// parsing.
		if (parts.Count <= 1)
		{
			return bars;
		}
		string campaignsJson = parts[0];
		string visitorsJson = parts[1];
		List<BestPerformMarketingCmpResponse> campaigns = JsonConvert.DeserializeObject<List<BestPerformMarketingCmpResponse>>(campaignsJson);
		BestPerformMarketingVisitorsResponse bestPerformMarketingVisitorsResponse = JsonConvert.DeserializeObject<BestPerformMarketingVisitorsResponse>(visitorsJson);
		int totalVisits = 0;
		if (campaigns.Count <= 0)
		{
			return bars;
		}
		// Bars keep the order of the campaign list. Zero or negative visit counts are still added
		// as bars.
		foreach (BestPerformMarketingCmpResponse item in campaigns)
		{
			BarChartData barChartData = new BarChartData();
			barChartData.name = item.label;
			barChartData.value = item.nb_visits;
			if (item.nb_visits > 0)
			{
				totalVisits += item.nb_visits;
			}
			bars.Add(barChartData);
		}
		return bars;
	}
}
