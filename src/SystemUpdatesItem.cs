using System;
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
        // DateTime.Parse uses the device culture, so the same date string can read differently on
        // different devices.
        DateTime postDate = DateTime.Parse(newsData.Date);
        dateText.text = postDate.ToString("dd/MM/yyyy HH:mm");
    }

    public void OnClick()
    {
        Bundle bundle = new Bundle();
        bundle.AddKey("inbox_system_updates_bundle_key",newsData);
        ScreenController.Instance.ShowPopupOnMapOver("InboxMessageDetailPopup", bundle);
    }
}
