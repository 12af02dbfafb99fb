/*
 * Inbox popup with two tabs: the player's message thread and system update news. On start it shows
 * the messages passed in the bundle as JSON, brings the message panel to the front and requests
 * the news. The news request's success or error event later fills or empties the news panel.
 * Message list updates that arrive through MapEvents while the popup is enabled replace the stored
 * list and refresh the panel.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class EmailInboxPopup : BasePopup {
    public JalvidorInboxPanel jalviDorInboxPanel;
    public SystemUpdatesPanel systemUpdatesPanel;
    public Image jalvidorInboxBtn;
    public Image systemUpdateBtn;
    public Sprite activeTabSpr;
    public Sprite disableTabSpr;

    /// <summary>
    /// The last message list received, kept so InitJalviDorInboxPanel can redraw it.
    /// </summary>
    GetInboxPlayerMessagesResponse inboxMessagesResponse;

    public override void OnStartPopup(Bundle bundle)
    {
        if (bundle != null && bundle.IsContainKey("inbox_messages_bundle_key"))
        {
            inboxMessagesResponse = JsonConvert.DeserializeObject<GetInboxPlayerMessagesResponse>(bundle.GetValueStr("inbox_messages_bundle_key"));
            jalviDorInboxPanel.SetData(inboxMessagesResponse);
        }
        // SetAsLastSibling puts the panel last among its siblings, and Unity UI draws that one on
        // top.
        jalviDorInboxPanel.gameObject.GetComponent<RectTransform>().SetAsLastSibling();

        // The news request is sent on every start; its reply arrives through the RestEvents
        // handlers subscribed in OnEnable.
        RestController.Instance.GetSystemUpdatesNews();
        base.OnStartPopup(bundle);
    }

    public override void OnOpenAnimationEnd()
    {
        base.OnOpenAnimationEnd();
        // The tutorial is requested only after the open animation ends.
        TutorialController.Instance.ShowTutorialById("inbox_");
    }

    private void OnEnable()
    {
        RestEvents.Instance.systemUpdateNewsOkResponseAction += OnSystemUpdateNews;
        RestEvents.Instance.systemUpdateNewsErrorResponseAction += OnSystemUpdateNewsError;
        MapEvents.Instance.GetInboxMessagesAction += OnMessagesUpdated;
    }

    

    private void OnDisable()
    {
        RestEvents.Instance.systemUpdateNewsOkResponseAction -= OnSystemUpdateNews;
        RestEvents.Instance.systemUpdateNewsErrorResponseAction -= OnSystemUpdateNewsError;
        MapEvents.Instance.GetInboxMessagesAction -= OnMessagesUpdated;


    }


    private void OnSystemUpdateNewsError(string error)
    {
        systemUpdatesPanel.SetEmpty();
    }

    private void OnSystemUpdateNews(SystemUpdateNewsResponse response)
    {
        systemUpdatesPanel.SetData(response);
    }

    public void OnMessagesUpdated(GetInboxPlayerMessagesResponse inboxMessages)
    {
       inboxMessagesResponse = inboxMessages;
        jalviDorInboxPanel.SetData(inboxMessagesResponse);
    }

    public void InitJalviDorInboxPanel()
    {
        jalviDorInboxPanel.gameObject.GetComponent<RectTransform>().SetAsLastSibling();
        jalviDorInboxPanel.SetData(inboxMessagesResponse);
    }

    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    /// <summary>
    /// Only one panel is active at a time, and the panel shown is also moved to the front.
    /// </summary>
    public void OnJalviDorInboxClick()
    {
        jalviDorInboxPanel.gameObject.SetActive(true);
        systemUpdatesPanel.gameObject.SetActive(false);
        jalviDorInboxPanel.gameObject.GetComponent<RectTransform>().SetAsLastSibling();
        SetTabVisibility(true);
    }

    public void OnSystemUpdatesClick()
    {
        jalviDorInboxPanel.gameObject.SetActive(false);
        systemUpdatesPanel.gameObject.SetActive(true);
        systemUpdatesPanel.gameObject.GetComponent<RectTransform>().SetAsLastSibling();
        SetTabVisibility(false);
    }

    /// <summary>
    /// The active tab is moved last among its siblings so it draws over the other tab, and it gets
    /// the active sprite. The inactive tab goes first and gets the disabled sprite.
    /// </summary>
    private void SetTabVisibility(bool isJalvidorInboxTab)
    {
        if (isJalvidorInboxTab)
        {
            jalvidorInboxBtn.GetComponent<RectTransform>().SetAsLastSibling();
            jalvidorInboxBtn.sprite = activeTabSpr;
            systemUpdateBtn.GetComponent<RectTransform>().SetAsFirstSibling();
            systemUpdateBtn.sprite = disableTabSpr;
        }
        else
        {
            jalvidorInboxBtn.GetComponent<RectTransform>().SetAsFirstSibling();
            jalvidorInboxBtn.sprite = disableTabSpr;
            systemUpdateBtn.GetComponent<RectTransform>().SetAsLastSibling();
            systemUpdateBtn.sprite = activeTabSpr;
        }
    }

           
   


}
