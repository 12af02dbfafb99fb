/*
 * Turns a slider that works in half-percent steps into a margin percentage. Slider values are
 * twice the percent, so a value of 7 means 3.5%. Init sets the allowed limits from a building
 * level and sizes two background bars. OnMarginValueChanged rejects values outside those limits,
 * formats the percent label and passes the percent to the callback set through
 * SetMarginChangedCallback.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class MarginSliderWidget : MonoBehaviour
{
	public Text marginText;

	public Slider marginSilder;

	public RectTransform rectSliderBaseTransform;

	public Image leftMarginBgImage;

	public Image rightMarginBgImage;

	public System.Action<float> marginCoofChangedAction;

	private float slideValue;

	private int valueNormilizer;

	private int leftMargin;

	private int rightMargin;

	private BaseRefBookResponse.BuildingLevel currentBuildingLevelData;

	private float baseLeftMargin = 10f;

	private float baseRightMargin = 10f;

	public void Init(float margin, BaseRefBookResponse.BuildingLevel currentBuildingLevelData)
	{
		this.currentBuildingLevelData = currentBuildingLevelData;
		float width = rectSliderBaseTransform.rect.width;
		baseLeftMargin = margin;
		baseRightMargin = margin;
		Debug.Log("max: " + currentBuildingLevelData.main_qualifier_max_value);
		Debug.Log("min: " + currentBuildingLevelData.main_qualifier_min_value);
		// If min and max differ, the limits come from the level's multipliers, e.g. "1.1" and
		// "1.5" give 10% and 50%. If they are equal or unreadable, both limits stay at the
		// current margin.
		float minValue;
		float maxValue;
		if (!currentBuildingLevelData.main_qualifier_max_value.Equals(currentBuildingLevelData.main_qualifier_min_value)
			&& float.TryParse(currentBuildingLevelData.main_qualifier_min_value, NumberStyles.Float, CultureInfo.InvariantCulture, out minValue)
			&& float.TryParse(currentBuildingLevelData.main_qualifier_max_value, NumberStyles.Float, CultureInfo.InvariantCulture, out maxValue))
		{
			decimal value = (decimal)minValue;
			decimal value2 = (decimal)maxValue;
			value = value * new decimal(100) - new decimal(100);
			value2 = value2 * new decimal(100) - new decimal(100);
			baseLeftMargin = (float)value;
			baseRightMargin = (float)value2;
		}
		// Each bar's width is a share of the slider base width. With a width of 400 and limits of
		// 10 and 50, the left bar is 40 wide and the right bar is 200 wide.
		leftMarginBgImage.rectTransform.sizeDelta = new Vector2(width * (baseLeftMargin / 100f), 10f);
		rightMarginBgImage.rectTransform.sizeDelta = new Vector2(width * ((100f - baseRightMargin) / 100f), 10f);
		SetSliderMargin(baseLeftMargin, baseRightMargin);
		// Converts the percent to slider units, so a 20% margin becomes 40.
		marginSilder.value = margin * 2f;
		Debug.Log("rectSliderBaseTransform: " + rectSliderBaseTransform.rect.width);
	}

	private void Update()
	{
	}

	public void SetMarginChangedCallback(System.Action<float> marginCoofChangedAction)
	{
		this.marginCoofChangedAction = marginCoofChangedAction;
	}

	public void OnMarginValueChanged(float value)
	{
		if (IsBorderMarginsAllow(value))
		{
			float halfStep = 0f;
			// Odd slider values add half a percent. A value of 7 gives (int)3.5 = 3, plus 0.5, so
			// 3.5; a value of 8 gives 4.0.
			if (value % 2f == 1f)
			{
				halfStep = 0.5f;
			}
			valueNormilizer = (int)(value / 2f);
			slideValue = (float)valueNormilizer + halfStep;
			string text = $"{slideValue:0.0}";
			marginText.text = text + "% " + I2.Loc.ScriptLocalization.title_store_margin_collection;
			if (marginCoofChangedAction != null)
			{
				marginCoofChangedAction(slideValue);
			}
		}
	}

	private void SetSliderMargin(float leftPercent, float rightPercent)
	{
		// The limits are stored in slider units, twice the percent, so a 10% lower limit becomes
		// 20.
		leftMargin = (int)(leftPercent * 2f);
		rightMargin = (int)(rightPercent * 2f);
	}

	private bool IsBorderMarginsAllow(float value)
	{
		// Both the incoming value and the slider's current value are checked. A value out of range
		// snaps the slider to the nearest limit and returns false, so neither the label nor the
		// callback is updated.
		if (value < (float)leftMargin || marginSilder.value < (float)leftMargin)
		{
			marginSilder.value = leftMargin;
			return false;
		}
		if (value > (float)rightMargin || marginSilder.value > (float)rightMargin)
		{
			marginSilder.value = rightMargin;
			return false;
		}
		return true;
	}

	public RectTransform GetMarginSliderRt()
	{
		return marginSilder.GetComponent<RectTransform>();
	}
}
