using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// Turns a two-part payload, campaign rows then a visitor summary joined by the popup's data
/// separator, into one bar per campaign.
/// </summary>
public class BestPerformingMarketingHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		List<string> list = data.Split(AnalyticCenterBarDetailPopup.DATA_SEPARATOR).ToList();
		List<BarChartData> list2 = new List<BarChartData>();
		// With fewer than two parts there is nothing to pair, so an empty chart is returned.
		if (list.Count <= 1)
		{
			return list2;
		}
		string text = list[0];
		string text2 = list[1];
		List<BestPerformMarketingCmpResponse> list3 = JsonConvert.DeserializeObject<List<BestPerformMarketingCmpResponse>>(text);
		BestPerformMarketingVisitorsResponse bestPerformMarketingVisitorsResponse = JsonConvert.DeserializeObject<BestPerformMarketingVisitorsResponse>(text2);
		// The positive visit total is summed here but never put into the returned bars.
		int num = 0;
		if (list3.Count <= 0)
		{
			return list2;
		}
		foreach (BestPerformMarketingCmpResponse item in list3)
		{
			BarChartData barChartData = new BarChartData();
			barChartData.name = item.label;
			barChartData.value = item.nb_visits;
			if (item.nb_visits > 0)
			{
				num += item.nb_visits;
			}
			list2.Add(barChartData);
		}
		return list2;
	}
}
