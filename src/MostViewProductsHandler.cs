using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Flattens the subtables of rows labelled "product" into one bar per product, valued by hit count.
/// </summary>
public class MostViewProductsHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		List<MostViewedProductsResponse> list = JsonConvert.DeserializeObject<List<MostViewedProductsResponse>>(data);
		List<BarChartData> list2 = new List<BarChartData>();
		List<MostViewedProductsResponse.Subtable> list3 = new List<MostViewedProductsResponse.Subtable>();
		if (list.Count > 0)
		{
			foreach (MostViewedProductsResponse item in list)
			{
				// Only rows labelled exactly "product" that have a non-empty subtable add bars;
				// every other row is skipped.
				if (item.subtable != null && item.subtable.Count > 0 && item.label.Equals("product"))
				{
					foreach (MostViewedProductsResponse.Subtable item2 in item.subtable)
					{
						list3.Add(item2);
					}
				}
			}
		}
		if (list3.Count > 0)
		{
			foreach (MostViewedProductsResponse.Subtable item3 in list3)
			{
				BarChartData barChartData = new BarChartData();
				// Dashes become spaces for display, so "blue-shirt" shows as "blue shirt".
				barChartData.name = item3.label.Replace("-", " ");
				barChartData.value = item3.nb_hits;
				list2.Add(barChartData);
				Debug.Log("chart value: " + barChartData.name);
			}
		}
		return list2;
	}
}
