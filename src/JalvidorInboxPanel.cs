/*
 * Holds the inbox message list behind a recycling vertical scroll view and exposes itself through
 * a static Instance set in Awake. Inbox rows use that Instance to get their message and the shared
 * colors and sprites. SetData reads the player's id from cached user info and updates the
 * new-message label. It then stamps each message with a parsed date, sorts newest first and
 * refreshes the scroll cells.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class JalvidorInboxPanel : MonoBehaviour {
    public LoopVerticalScrollRect loopVerticalScrollRect;

    private static JalvidorInboxPanel _instance;
    public static JalvidorInboxPanel Instance
    {
        get { return _instance; }
    }

    public Color userColorText;
    public Color supportColorText;

    public Sprite userItemBg;
    public Sprite supportItemBg;

    public string userId;
    List<GetInboxPlayerMessagesResponse.Message> rowList;
    GetInboxPlayerMessagesResponse messagesResponse;

    private void Awake()
    {
        _instance = this;
    }

    public void SetData(GetInboxPlayerMessagesResponse messagesResponse)
    {
        UserGetInfoResponse myUser = JsonConvert.DeserializeObject<UserGetInfoResponse>(PlayerPrefsHelper.GetUserInfo());
        userId = myUser.data.user.id;

        //check new messages
        bool isNewMessage = false;
        // The label is set true on the first message from someone else whose is_viewed is "0", and
        // false if none is found. With no messages the label is left unchanged.
        if (messagesResponse.data.messages.Count > 0)
        {
            foreach (var item in messagesResponse.data.messages)
            {
                if(!myUser.data.user.id.Equals(item.creator_user_id))
                {
                    if(item.is_viewed.Equals("0"))
                    {
                        isNewMessage = true;
                        Email.Instance.SetNewMessageLabel(true);
                        break;
                    }
                }
            }
            if(!isNewMessage)
            {
                Email.Instance.SetNewMessageLabel(false);

            }
        }

        this.messagesResponse = messagesResponse;
        rowList = messagesResponse.data.messages;
        foreach(var item in rowList)
        {
            long.TryParse(item.created_at, out long created_at) ;
            item.dateTime = DateFormatHelper.UnixTimeStampToDateTime(created_at);
        }
        // The ascending sort followed by Reverse gives newest first, so cell index 0 is the latest
        // message.
        rowList = rowList.OrderBy(x => x.dateTime).ToList();
        rowList.Reverse();
        loopVerticalScrollRect.totalCount = rowList.Count;
        loopVerticalScrollRect.RefreshCells();

    }

    /// <summary>
    /// The index must be within the list size that was set as totalCount.
    /// </summary>
    public GetInboxPlayerMessagesResponse.Message GetMessageItem(int idx)
    {
        return rowList[idx];
    }


    public void OnComposeClick()
    {
        ScreenController.Instance.ShowPopupOnMapOver("CreateMessagePopup");
    }



    public void LoadMoreMessages(int idx)
    {

        // Requests messages from idx to idx+1000. A successful page goes through SetData, which
        // replaces the list shown; errors are only logged.
        var observableGetInbox = UniRx.ObservableWWW.Get(URLHelper.GetInboxPlayerURL(idx, idx+1000), URLHelper.GetDefaultAuthoriazationHeaders());
        observableGetInbox.Subscribe(x =>
        {
            ParseMessagesResponse(x);
        },
        ex =>
        {
            Debug.Log(ex);
        }
       );
    }

    public void ParseMessagesResponse(string response)
    {
        GetInboxPlayerMessagesResponse messagesResponse = JsonConvert.DeserializeObject<GetInboxPlayerMessagesResponse>(response);
        if (messagesResponse.IsStatusOk())
        {
            SetData(messagesResponse);
        }
    }


}
