/*
 * Converts a tapped bar's category label into a zero-based index and passes it to the open bar
 * detail popup. The category "3" selects entry 2.
 */
using ChartAndGraph;
using UnityEngine;

public class BarChartClick : MonoBehaviour {

	public void OnBarClicked(BarChart.BarEventArgs barEvent) {

		int buf_int = 1;

		// The label is read as an integer and then reduced by one, so categories are expected to
		// be numbered from 1.
		int.TryParse (barEvent.Category, out buf_int);

		if (AnalyticCenterBarDetailPopup.Instance != null) {

			AnalyticCenterBarDetailPopup.Instance.OnBarClick (buf_int - 1);

		}


	}

}
