/*
 * Shows four sales amounts, each prefixed with a dollar sign; for example, "120" shows as "$120".
 */
using UnityEngine;
using UnityEngine.UI;

public class SalesAmountLayer : MonoBehaviour
{
	public Text noh24hTxt;

	public Text noh30DaysTxt;

	public Text noh90DaysTxt;

	public Text nohLifetimeTxt;

	public void SetUiDataS(string nof_24h, string nof_30days, string nof_90days, string nof_lifetime)
	{
		noh24hTxt.text = "$" + nof_24h;
		noh30DaysTxt.text = "$" + nof_30days;
		noh90DaysTxt.text = "$" + nof_90days;
		nohLifetimeTxt.text = "$" + nof_lifetime;
	}

	private void OnEnable()
	{
		Debug.Log("SalesAmountLayer enable");
	}
}
