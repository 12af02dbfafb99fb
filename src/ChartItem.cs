/*
 * Button hook set per report type. It asks the hub to fetch the report for analyticType.
 */
using UnityEngine;

public class ChartItem : MonoBehaviour {

	public AnalyticType analyticType;

	public void OnChartClick () {
	
		Debug.Log ("OnChartClick");

		AnalyticCenterPopup.Instance.OnItemClick (analyticType);

	}

}
