/*
 * Turns a JSON list of visiting countries into one bar per country, using its label and visit
 * count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class TopVisitingCountriesHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		List<TopVisitingCoutriesResponse> countries = JsonConvert.DeserializeObject<List<TopVisitingCoutriesResponse>>(data);
		List<BarChartData> bars = new List<BarChartData>();
		if (countries.Count > 0)
		{
			foreach (TopVisitingCoutriesResponse item in countries)
			{
				BarChartData barChartData = new BarChartData();
				barChartData.name = item.label;
				barChartData.value = item.nb_visits;
				bars.Add(barChartData);
			}
		}
		return bars;
	}
}
