/*
 * Maps a sales-amount response to four fixed bars: 24 hours, 30 days, 90 days and lifetime. A
 * response whose status is not OK gives an empty list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SalesAmountHandler : BarChartBaseHandler
{
	public override List<BarChartData> GetBarChartValues(string data)
	{
		GetAnaliticSalesAmountResponse getAnaliticSalesAmountResponse = JsonConvert.DeserializeObject<GetAnaliticSalesAmountResponse>(data);
		List<BarChartData> list = new List<BarChartData>();
		if (getAnaliticSalesAmountResponse.IsStatusOk())
		{
			list.Add(new BarChartData
			{
				name = "24 hours",
				value = getAnaliticSalesAmountResponse.data.sales_amount.nof_24h
			});
			list.Add(new BarChartData
			{
				name = "30 days",
				value = getAnaliticSalesAmountResponse.data.sales_amount.nof_30days
			});
			list.Add(new BarChartData
			{
				name = "90 days",
				value = getAnaliticSalesAmountResponse.data.sales_amount.nof_90days
			});
			list.Add(new BarChartData
			{
				name = "lifetime",
				value = getAnaliticSalesAmountResponse.data.sales_amount.nof_lifetime
			});
		}
		return list;
	}
}
