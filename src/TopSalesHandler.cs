/*
 * Turns a top-sales response into one bar per sale, named by the item and valued by its sales
 * count. A response that is not OK or that has no sales gives an empty list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class TopSalesHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		GetAnalyticTopSalesResponse getAnalyticTopSalesResponse = JsonConvert.DeserializeObject<GetAnalyticTopSalesResponse>(data);
		List<BarChartData> list = new List<BarChartData>();
		if (getAnalyticTopSalesResponse.IsStatusOk() && getAnalyticTopSalesResponse.data.top_sales.Count > 0)
		{
			foreach (GetAnalyticTopSalesResponse.TopSale top_sale in getAnalyticTopSalesResponse.data.top_sales)
			{
				BarChartData barChartData = new BarChartData();
				barChartData.name = top_sale.item_name;
				barChartData.value = top_sale.sales_count;
				list.Add(barChartData);
			}
		}
		return list;
	}
}
