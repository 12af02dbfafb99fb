using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// One bar per country label, valued by its visit count.
/// </summary>
public class TopVisitingCountriesHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		List<TopVisitingCoutriesResponse> list = JsonConvert.DeserializeObject<List<TopVisitingCoutriesResponse>>(data);
		List<BarChartData> list2 = new List<BarChartData>();
		if (list.Count > 0)
		{
			foreach (TopVisitingCoutriesResponse item in list)
			{
				BarChartData barChartData = new BarChartData();
				barChartData.name = item.label;
				barChartData.value = item.nb_visits;
				list2.Add(barChartData);
			}
		}
		return list2;
	}
}
