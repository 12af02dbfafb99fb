/// <summary>
/// Numbers seven analytics report kinds 0 to 6, with NONE as 7.
/// </summary>
public enum AnalyticType
{
	NUMBER_OF_UNIQUE_VISITORS = 0,
	SALES_AMOUNT,
	MOST_VIEWED_PRODUCTS,
	TOP_VISITING_COUNTRIES,
	BEST_MARKETING_ACTIONS,
	TRAFFIC_SOURCES,
	TOP_SALES,
	NONE
}
