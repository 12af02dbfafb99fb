/*
 * Turns a JSON object of names to integer counts into one bar for each key, with the count as the
 * bar's value.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class NumberUniqueUserHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		Dictionary<string, int> dictionary = JsonConvert.DeserializeObject<Dictionary<string, int>>(data);
		List<BarChartData> list = new List<BarChartData>();
		if (dictionary.Count > 0)
		{
			foreach (KeyValuePair<string, int> item in dictionary)
			{
				BarChartData barChartData = new BarChartData();
				barChartData.name = item.Key;
				barChartData.value = item.Value;
				list.Add(barChartData);
			}
		}
		return list;
	}
}
