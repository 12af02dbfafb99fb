/*
 * Turns a JSON list of viewed-item rows into bars. Only the subtables of rows labelled exactly
 * "product" are flattened, each entry becoming a bar of its hit count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class MostViewProductsHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		List<MostViewedProductsResponse> rows = JsonConvert.DeserializeObject<List<MostViewedProductsResponse>>(data);
		List<BarChartData> bars = new List<BarChartData>();
		List<MostViewedProductsResponse.Subtable> products = new List<MostViewedProductsResponse.Subtable>();
		if (rows.Count > 0)
		{
			foreach (MostViewedProductsResponse item in rows)
			{
				if (item.subtable != null && item.subtable.Count > 0 && item.label.Equals("product"))
				{
					foreach (MostViewedProductsResponse.Subtable product in item.subtable)
					{
						products.Add(product);
					}
				}
			}
		}
		if (products.Count > 0)
		{
			foreach (MostViewedProductsResponse.Subtable product in products)
			{
				BarChartData barChartData = new BarChartData();
				// Hyphens become spaces for display; for example, "red-shirt" shows as "red
				// shirt".
				barChartData.name = product.label.Replace("-", " ");
				barChartData.value = product.nb_hits;
				bars.Add(barChartData);
				Debug.Log("chart value: " + barChartData.name);
			}
		}
		return bars;
	}
}
