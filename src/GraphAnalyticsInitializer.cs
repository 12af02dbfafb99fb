/*
 * Fills a ChartAndGraph line chart with one point per value in a single batch and labels the
 * horizontal axis from the data names. The title, chart and axis objects are shown only after the
 * batch ends.
 */
using System;
using System.Collections.Generic;
using ChartAndGraph;
using UnityEngine;
using UnityEngine.UI;

public class GraphAnalyticsInitializer : MonoBehaviour
{
	public GraphChart Graph;

	public GraphAnimation Animation;

	public GameObject horizontalAxisLayoutGroup;

	public List<Text> textList;

	public Text titleText;

	public VerticalAxis verticalAxis;

	public int TotalPoints = 30;

	public void Init(List<BarChartData> barChartData)
	{
		// With no chart assigned, nothing is drawn or shown.
		if (!(Graph == null))
		{
			List<Vector2> list = new List<Vector2>();
			Graph.DataSource.StartBatch();
			Graph.DataSource.ClearCategory("Player 1");
			float day = 0f;
			// The loop covers every value; 30 values give 30 points.
			for (int i = 0; i < barChartData.Count; i++)
			{
				// Point i is placed i days after the current time, so the x spacing is one day per
				// value.
				Graph.DataSource.AddPointToCategory("Player 1", DateTime.Now + TimeSpan.FromDays(day), barChartData[i].value);
				list.Add(new Vector2(day, barChartData[i].value));
				day += 1f;
			}
			// Label j takes the name of value j*6. For example, with 30 values and five labels,
			// the labels show values 0, 6, 12, 18 and 24; labels past the data keep their old
			// text.
			for (int j = 0; j < textList.Count; j++)
			{
				if (j * 6 < barChartData.Count)
				{
					textList[j].text = barChartData[j * 6].name;
				}
			}
			Graph.DataSource.EndBatch();
			titleText.gameObject.SetActive(true);
			Graph.gameObject.SetActive(true);
			horizontalAxisLayoutGroup.gameObject.SetActive(true);
		}
	}
}
