/*
 * One row of the inbox list. It is filled by cell index from the inbox panel's sorted messages and
 * shows the date, preview, avatar and an unread dot. It styles itself differently for the player's
 * own messages and for replies. Clicking fetches the message detail; on an OK status it hides the
 * dot, calls the push flow handler's GetInboxMessages and opens the detail popup with the raw
 * response JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class InboxItem : MonoBehaviour
{
    public Image itemBgImage;
    public Image dotImage;
    public Image userIconImage;
    public Text titleText;
    public Text descriptionText;
    public Text dateText;
    /// <summary>
    /// The cell index last given to ScrollCellIndex.
    /// </summary>
    private int idx;

    private GetInboxPlayerMessagesResponse.Message message;

    public void OnItemClick()
    {
        ScreenController.Instance.ShowLoader();
        var observableGetMessages = UniRx.ObservableWWW.Get(URLHelper.GetInboxMessageDetailURL(message.id), URLHelper.GetDefaultAuthoriazationHeaders());
        observableGetMessages.Subscribe(x =>
        {
            GetMessageDetailResponse(x);
        },
        ex =>
        {
            RestController.Instance.responseHandler.BaseResponseError((UniRx.WWWErrorException)ex);
        }
       );
    }

    public void GetMessageDetailResponse(string response)
    {
        Debug.Log(response);
        ScreenController.Instance.HideLoader();
        GetInboxMessageDetailResponse messageDetailResponse =
       JsonConvert.DeserializeObject<GetInboxMessageDetailResponse>(response);
        if (messageDetailResponse.IsStatusOk())
        {
            dotImage.gameObject.SetActive(false);
            Bundle bundle = new Bundle();
            bundle.AddKey("inbox_message_detail_bundle_key", response);
            MapScreen.Instance.pushFlowHandler.GetInboxMessages();
            ScreenController.Instance.ShowPopupOnMapOver("InboxMessageDetailPopup", bundle);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(messageDetailResponse);
        }
    }


    /// <summary>
    /// Takes the cell index, looks up the message at that position in the panel's list, and fills
    /// this row with it and the panel's user id.
    /// </summary>
    void ScrollCellIndex(int idx)
    {
        this.idx = idx;
        InitItem(JalvidorInboxPanel.Instance.GetMessageItem(idx), JalvidorInboxPanel.Instance.userId);
    }

    public void InitItem(GetInboxPlayerMessagesResponse.Message message, string userId)
    {
        this.message = message;
        DateTime date = message.dateTime;
        int min1 = date.Minute;
        string min2 = min1.ToString();
        // Minutes are padded to two digits: 0 gives "00", 7 gives "07" and 42 stays "42". Day,
        // month and hour are not padded, so day 5, month 3, hour 9 and minute 7 show as 5/3/ then
        // the year, and 9:07 on a second line.
        if (min1 == 0)
        {
            min2 = "00";
        }
        else if (min1 > 0 && min1 < 10)
        {
            min2 = "0" + min2;
        }
        dateText.text = date.Day + "/" + date.Month + "/" + date.Year + "\n" + date.Hour + ":" + min2;
        descriptionText.text = message.message_preview;

        // Stops any avatar download still running for a message this row showed earlier, so it
        // cannot overwrite the new icon.
        StopAllCoroutines();
        if(message.avatar_url != null)
        {
            StartCoroutine(LoadIconImageCoroutine(message.avatar_url));
        }
        else
        {
            userIconImage.sprite = null;
        }
        

        // The unread dot shows only when is_viewed is the string "0", and the player's own
        // messages hide it again below.
        if(message.is_viewed != null && message.is_viewed.Equals("0"))
        {
            dotImage.gameObject.SetActive(true);
        }
        else
        {
            dotImage.gameObject.SetActive(false);
        }

        if (message.creator_user_id.Equals(userId))
        {
            titleText.text = message.username;
            dotImage.gameObject.SetActive(false);
            titleText.color = JalvidorInboxPanel.Instance.userColorText;
            itemBgImage.sprite = JalvidorInboxPanel.Instance.userItemBg;
        }
        else
        {
            titleText.text = message.first_name + " " + message.last_name;
            titleText.color = JalvidorInboxPanel.Instance.supportColorText;
            itemBgImage.sprite = JalvidorInboxPanel.Instance.supportItemBg;
        }
    }

    IEnumerator LoadIconImageCoroutine(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
        userIconImage.sprite = sprite;
        DestroyImmediate(www.texture);
        www.Dispose();
        Resources.UnloadUnusedAssets();
    }
}
