/*
 * Detail popup for either an inbox message or a system update, chosen by which bundle key is
 * present. A message comes as raw detail JSON and fills the subject, body and date from its first
 * row. A news item hides the date and the reply button. Reply hides this popup and opens the
 * compose popup with the subject prefilled.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;

public class InboxMessageDetailPopup : BasePopup
{
	public Text titleText;
    public Text dateText;
    public Text subjectText;
    public Text messageText;
    [SerializeField]
    Button replyButton;

    public override void OnStartPopup(Bundle bundle)
    {
       if (bundle != null && bundle.IsContainKey("inbox_message_detail_bundle_key"))
        {
            var messageDetailResponse = JsonConvert.DeserializeObject<GetInboxMessageDetailResponse>(bundle.GetValueStr("inbox_message_detail_bundle_key"));
            InitUi(messageDetailResponse);
        }

        if(bundle != null && bundle.IsContainKey("inbox_system_updates_bundle_key"))
        {
            SystemUpdateNewsResponse.NewsItem newsItem = bundle.GetValueObject("inbox_system_updates_bundle_key") as SystemUpdateNewsResponse.NewsItem;
            InitUi(newsItem);
        }
        base.OnStartPopup(bundle);
    }

    private void InitUi(SystemUpdateNewsResponse.NewsItem newsItem)
    {
        dateText.gameObject.SetActive(false);
        replyButton.gameObject.SetActive(false);
        titleText.text = I2.Loc.ScriptLocalization.Get("title_inbox_system_updates");
        subjectText.text = newsItem.Title;
        messageText.text = newsItem.Description;
    }

    /// <summary>
    /// Nothing is filled when rows is null or empty. created_at is read as a Unix timestamp, and a
    /// value that fails to parse passes 0 to the helper. The date shows as unpadded day/month/year.
    /// </summary>
    private void InitUi(GetInboxMessageDetailResponse inboxResponse)
    {
        if (inboxResponse.data.message.rows != null && inboxResponse.data.message.rows.Count > 0)
        {
            subjectText.text = inboxResponse.data.message.rows[0].subject;
            messageText.text = inboxResponse.data.message.rows[0].message;
            long.TryParse(inboxResponse.data.message.rows[0].created_at, out long created_date);
            DateTime data = DateFormatHelper.UnixTimeStampToDateTime(created_date);
            dateText.text = data.Day + "/" + data.Month + "/" + data.Year;
        }
    }

     public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    public void OnReplyButtonClick()
    {
        ScreenController.Instance.HideCurrentPopup(false);
        Bundle bundle = new Bundle();
        // The subject key is added only when the subject is non-empty; CreateMessagePopup prefills
        // its subject from this same key.
        if (!string.IsNullOrEmpty(subjectText.text))
        {
            bundle.AddKey("inbox_replay_title_bundle_key", subjectText.text);
        }
        ScreenController.Instance.ShowPopupOnMapOver("CreateMessagePopup", bundle);
    }
}
