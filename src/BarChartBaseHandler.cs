using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chart mapper.
/// </summary>
public abstract class BarChartBaseHandler {

	/// <summary>
	/// Gets the type of the analytic.
	/// </summary>
	/// <value>The type of the analytic.</value>
	public AnalyticType analyticType {

		get; set;

	}

	/// <summary>
	/// Gets the bar chart values.
	/// </summary>
	/// <returns>The bar chart values.</returns>
	/// <param name="data">Data.</param>
	public abstract List<BarChartData> GetBarChartValues (string data);

}
