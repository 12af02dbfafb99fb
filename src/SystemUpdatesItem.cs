/*
 * One system update row: it shows the title, description and formatted date, and on click opens
 * the detail popup with its stored news item.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class SystemUpdatesItem : MonoBehaviour
{
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text descriptionText;
    [SerializeField]
    private Text dateText;

    private SystemUpdateNewsResponse.NewsItem newsData;

    public void SetData(SystemUpdateNewsResponse.NewsItem newsItem)
    {
        newsData = newsItem;
        titleText.text = newsData.Title;
        descriptionText.text = newsData.Description;
        // DateTime.Parse uses the invariant culture, so the same date string reads the same on
        // every device.
        DateTime postDate = DateTime.Parse(newsData.Date, CultureInfo.InvariantCulture);
        // Day, month, hour and minute are zero-padded and the hour uses the 24-hour clock, so day
        // 5, month 3 at 14:07 shows as 05/03/ then the year, then 14:07.
        dateText.text = postDate.ToString("dd/MM/yyyy HH:mm");
    }

    public void OnClick()
    {
        Bundle bundle = new Bundle();
        bundle.AddKey("inbox_system_updates_bundle_key",newsData);
        ScreenController.Instance.ShowPopupOnMapOver("InboxMessageDetailPopup", bundle);
    }
}
