/*
 * Holds a reference to a GridLayoutGroup for other code to use.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnalyticGridLayoutExt : MonoBehaviour {
	
	public GridLayoutGroup gridlayout;

	public AnalyticGridLayoutExt() {}

	// Use this for initialization
	void Start () {
	}
	
}
