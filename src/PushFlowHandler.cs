/*
 * Reacts to an incoming push according to its type string. Inbox, achievement and mission pushes
 * are handled only for the player's topic, and order or level-up pushes show their body as a
 * toast. The inbox, achievement and level-up paths fetch JSON with ObservableWWW, deserialize it
 * with Newtonsoft and pass the result to UI singletons such as MapScreen, Email, ScreenController
 * and Environment. The achievement path chains a list request, an id match, an icon download
 * coroutine and two popups. After any non-null push, PushController.push is cleared.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using UniRx;
using UnityEngine;

public class PushFlowHandler : MonoBehaviour
{

    private static Action<System.Exception> doHandleInboxMessageFail;
    private static Action<System.Exception> doHandleAchivementsFail;
    private static Action<System.Exception> doHandleGameWorldFail;

    /// <summary>
    /// Compared against push.topic_id, not push.user_id; the first three branches of OnPushReceived
    /// run only when topic_id equals this text.
    /// </summary>
    private string USER_ID_KEY = "user_id";
    private string PUSH_TYPE_INBOX_MESSAGE = "inbox_message";
    private string PUSH_TYPE_ACHIEVEMENT = "achievement";
    private string PUSH_TYPE_MISSION = "mission";

    /// <summary>
    /// These three types skip the topic check and need only a non-null body, which is shown as a
    /// two-second warning toast.
    /// </summary>
    private string PUSH_TYPE_NEW_ORDER = "new_order";
    private string PUSH_TYPE_ORDER_INFO = "order_tracking_info";
    private string PUSH_TYPE_LEVEL_UP = "social_network_leveled_up";

    /// <summary>
    /// Branches are tried in order and at most one runs. Example: type "social_network_leveled_up"
    /// with body "Level 5" shows the toast and reloads the game world only when fromNotification is
    /// false. The same push with fromNotification true shows only the toast.
    /// </summary>
    public void OnPushReceived(PushMessage push, bool fromNotification)
    {
        if (push != null)
        {
            Debug.Log("push inbox 0: ");
            if (push.type != null && push.type.Equals(PUSH_TYPE_INBOX_MESSAGE) && push.topic_id.Equals(USER_ID_KEY))
            {
                Debug.Log("push inbox 1: ");
                Debug.Log("push inbox 2: ");
                GetInboxMessages();
            }
            else if (push.type != null && push.type.Equals(PUSH_TYPE_ACHIEVEMENT) && push.topic_id.Equals(USER_ID_KEY))
            {
                Debug.Log("push.type: " + push.type);
                Debug.Log("push.body: " + push.body);
                Debug.Log("push.topic_id: " + push.topic_id);
                Debug.Log("push.user_id: " + push.user_id);


                // Without extendedData the achievement push is only logged; its id picks which
                // achievement is fetched and displayed.
                if (push.extendedData != null)
                {
                    GenericSingletonClass<AudioManager>.Instance.PlayNewSound("Achievement is received", AudioManager.MixerType.Sound);

                    GetAchivements(push.extendedData.id);
                }
            }
            else if (push.type != null && push.type.Equals(PUSH_TYPE_MISSION) && push.topic_id.Equals(USER_ID_KEY))
            {
                // The sound plays even when no map screen exists; only the button sequence depends
                // on MapScreen.Instance.
                GenericSingletonClass<AudioManager>.Instance.PlayNewSound("Mission is completed", AudioManager.MixerType.Sound);

                if (MapScreen.Instance != null)
                {
                    MapScreen.Instance.StartMisssionsButtonCompleteSequence();                 
                }
            }
            else if(push.type != null && push.body != null)
			{
                if (push.type.Equals(PUSH_TYPE_NEW_ORDER))
                {
                    ScreenController.Instance.toast.ShowToast(push.body, SFErrorType.warning, 2f);
                }
                else if (push.type.Equals(PUSH_TYPE_ORDER_INFO))
                {
                    ScreenController.Instance.toast.ShowToast(push.body, SFErrorType.warning, 2f);
                }
                else if (push.type.Equals(PUSH_TYPE_LEVEL_UP))
                {
                    ScreenController.Instance.toast.ShowToast(push.body, SFErrorType.warning, 2f);

                    if (!fromNotification)
                    {
                        GetGameWorld();
                    }
                }
            }

            // Runs for every non-null push, including one whose type matched no branch.
            PushController.push = null;
        }
    }

    public void GetInboxMessages()
    {
        // Failures are only logged, so the new-message label keeps its previous state.
        ObservableWWW.Get(URLHelper.GetInboxPlayerURL(0, 1000), URLHelper.GetDefaultAuthoriazationHeaders()).Subscribe(
            x =>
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
        Debug.Log("response: " + response);


        Debug.Log("push inbox 3: ");
        // With no user info the response is ignored entirely, including the MapEvents callback.
        if (MapScreen.Instance.GetUserInfo() != null)
        {
            UserGetInfoResponse user = MapScreen.Instance.GetUserInfo();
            GetInboxPlayerMessagesResponse messages = JsonConvert.DeserializeObject<GetInboxPlayerMessagesResponse>(response);

            if (messages.IsStatusOk())
            {
                Debug.Log("push inbox 4: ");
                if (messages.data.messages.Count > 0)
                {
                    foreach (GetInboxPlayerMessagesResponse.Message message in messages.data.messages)
                    {
                        Debug.Log("push inbox 5: ");

                        // A message counts as new when someone else wrote it, is_viewed is the
                        // string "0" and the Email screen exists. The loop breaks at the first
                        // such message, so the sound plays at most once per response. For messages
                        // [own unread, other "1", other "0"], only the third triggers it.
                        if (!message.creator_user_id.Equals(user.data.user.id) && message.is_viewed != null && message.is_viewed.Equals("0") && Email.Instance != null)
                        {
                            Debug.Log("push inbox 6: ");
                            GenericSingletonClass<AudioManager>.Instance.PlayNewSound("New inbox message", AudioManager.MixerType.Sound);
                            Email.Instance.SetNewMessageLabel(true);
                            break;
                        }
                    }
                }
                // Called on every ok response, even when the message list is empty.
                MapEvents.Instance.OnGetMessagesReceived(messages);
            }
            else
            {
                RestController.Instance.responseHandler.BaseResponseError(messages);
            }
        }
    }


    /// <summary>
    /// The request returns the whole achievement list, and ParseAchivementsResponse picks out the
    /// given id. The loader shown here is hidden when the response is parsed.
    /// </summary>
    public void GetAchivements(int id)
    {
        ScreenController.Instance.ShowLoader();
        ObservableWWW.Get(URLHelper.GetAchivementsUrl(), URLHelper.GetDefaultAuthoriazationHeaders()).Subscribe(
            x =>
            {
                ParseAchivementsResponse(x, id);
            },
            ex =>
            {
                RestController.Instance.responseHandler.BaseResponseError((WWWErrorException)ex);
            }
        );
    }

    private void ParseAchivementsResponse(string response, int id)
    {
        Debug.Log("response: " + response);

        ScreenController.Instance.HideLoader();
        GetAchivementsResponse achivements = JsonConvert.DeserializeObject<GetAchivementsResponse>(response);

        if (achivements.IsStatusOk())
        {
            var data = achivements.data.achievements;
            // There is no break, so each achievement with the given id gets its own loader and
            // coroutine; when none match, nothing is shown.
            foreach (GetAchivementsResponse.Achievement item in data)
            {
                if (item.id == id)
                {
                    ScreenController.Instance.ShowLoader();

                    var currentItemAchivement = item;
                    StartCoroutine(LoadIconImageCoroutine(currentItemAchivement));
                }
            }
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(achivements);
        }
    }



    /// <summary>
    /// The loader is hidden whether or not the download failed, and on error nothing else happens.
    /// The detail popup is opened first because its instance goes into the bundle of the animated
    /// trophy popup.
    /// </summary>
    IEnumerator LoadIconImageCoroutine(GetAchivementsResponse.Achievement achivement)
    {
        var doAnimatedMessageIconImageLoad = new WWW(achivement.url);
        yield return doAnimatedMessageIconImageLoad;

        ScreenController.Instance.HideLoader();

        if (doAnimatedMessageIconImageLoad.error == null)
        {
            achivement.texture = doAnimatedMessageIconImageLoad.texture;

            DestroyImmediate(doAnimatedMessageIconImageLoad.texture);
            doAnimatedMessageIconImageLoad.Dispose();
            Resources.UnloadUnusedAssets();

            ScreenController.Instance.CloseAllPopups();

            Bundle bundleDetail = new Bundle();
            bundleDetail.AddKey("trophy_room_achivements_detail_bundle_key", achivement);
            BasePopup instance = ScreenController.Instance.ShowPopupOnMapOverAndGetInstance("AchivementDetailPopup", bundleDetail);

            Bundle bundle = new Bundle();
            // The same key carries the achievement in both bundles.
            bundle.AddKey("trophy_room_achivements_detail_bundle_key", achivement);
            bundle.AddKey("trophy_room_detail_instance_bundle", instance);


            ScreenController.Instance.ShowAnimatedPopupOnMap("TrophyAnimatedPopup", bundle);
        }
    }
    /// <summary>
    /// OnPushReceived calls this for a level-up push when fromNotification is false.
    /// </summary>
    public void GetGameWorld()
    {
        ScreenController.Instance.ShowLoader();
        ObservableWWW.Get(URLHelper.GetGameWorldURL(), URLHelper.GetDefaultAuthoriazationHeaders()).Subscribe(
            x =>
            {
                ParseWorld(x);
            },
            ex =>
            {
                RestController.Instance.responseHandler.BaseResponseError((WWWErrorException)ex);
            }
        );
    }
    /// <summary>
    /// The loader is hidden only on an ok status; the whole response object is passed to
    /// BuildGameWorld.
    /// </summary>
    public void ParseWorld(string response)
    {
        GetGameWorldResponse world = JsonConvert.DeserializeObject<GetGameWorldResponse>(response);

        if (world.IsStatusOk())
        {
            ScreenController.Instance.HideLoader();
            Environment.Instance.BuildGameWorld(world);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(world);
        }
    }
}
