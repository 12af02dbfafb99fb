/*
 * Compose popup for sending a message to support. It validates the subject and body, then sends
 * them with the shop id taken from player prefs. When the send response event arrives, it
 * re-fetches the inbox, closes, and hands the new list to MapEvents. The subject can be prefilled
 * from the bundle key that the message detail popup's Reply sets. The loader shown on send stays
 * up until the inbox fetch ends, whichever way it ends.
 */
using I2.Loc;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class CreateMessagePopup : BasePopup
{
    public Text titleText;
    public Text messageText;
    public InputField subjectInputField;
    public InputField bodyInputField;


    public override void OnStartPopup(Bundle bundle)
    {
        base.OnStartPopup(bundle);

        // The subject is prefilled only when the bundle carries the reply key; otherwise the field
        // keeps the text it already had.
        if(bundle!= null && bundle.IsContainKey("inbox_replay_title_bundle_key"))
        {
        subjectInputField.text = bundle.GetValueStr("inbox_replay_title_bundle_key");
        }
    }
    public void OnCloseClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    public void OnSendMessageClick()
    {
        if (IsFieldsFill())
        {
            ScreenController.Instance.ShowLoader();

            // The shop id comes from the shop JSON cached in player prefs, not from a fresh
            // request.
            GetShopResponse myShopResponse = JsonConvert.DeserializeObject<GetShopResponse>(PlayerPrefsHelper.GetShop());

            CreateMessageRequest request = new CreateMessageRequest();
            request.subject = subjectInputField.text;
            request.message = bodyInputField.text;
            request.shop_id = myShopResponse.data.shop.id;
            RestController.Instance.CreateMessageRequest(request);
        }
    }

    /// <summary>
    /// Subscribed only while enabled, so a send response starts the inbox refresh only while this
    /// popup is active.
    /// </summary>
    private void OnEnable()
    {
        RestEvents.Instance.createMessageResponseAction += OnSendMessagesSuccess;
    }

    private void OnDisable()
    {
        RestEvents.Instance.createMessageResponseAction -= OnSendMessagesSuccess;
    }

    /// <summary>
    /// Checks run in order and stop at the first failure, each with a toast: empty subject, then
    /// empty body (warnings), then each field must hold at least one ASCII Latin letter (errors).
    /// For example, a subject of "123 ?" has zero matches and is rejected, while "Re 5" passes.
    /// </summary>
    private bool IsFieldsFill()
    {
        if (subjectInputField.text.Equals(string.Empty))
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.create_email_fill_subject_hint, SFErrorType.warning);
            return false;
        }
        else if (bodyInputField.text.Equals(string.Empty))
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.create_email_fill_message_hint, SFErrorType.warning);
            return false;
        }
        int matchCountSubject = Regex.Matches(subjectInputField.text, "[a-zA-Z]").Count;
        int matchCountBody = Regex.Matches(bodyInputField.text, "[a-zA-Z]").Count;
        if (matchCountSubject <= 0)
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.create_email_contain_subject_hint, SFErrorType.error);
            return false;
        }
        else if (matchCountBody <= 0)
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.create_email_contain_message_hint, SFErrorType.error);
            return false;
        }
        return true;
    }

    public void OnSendMessagesSuccess(BaseResponse response)
    {
        GetInboxMessages();
    }

    public void GetInboxMessages()
    {
        // Fetches inbox messages 0 to 1000 with the default auth headers. On a network error the
        // loader and the popup are both closed and the error text is shown in a toast.
        var observableGetInbox = UniRx.ObservableWWW.Get(URLHelper.GetInboxPlayerURL(0, 1000), URLHelper.GetDefaultAuthoriazationHeaders());
        observableGetInbox.Subscribe(x =>
        {
            ParseMessagesResponse(x);
        },
        ex =>
        {
            Debug.Log(ex);
            ScreenController.Instance.HideLoader();
            ScreenController.Instance.HideCurrentPopup(true);
            ScreenController.Instance.toast.ShowToast(ex.Message, SFErrorType.error);
        }
       );
    }

    public void ParseMessagesResponse(string response)
    {
        Debug.Log("response: " + response);
        GetInboxPlayerMessagesResponse messagesResponse = JsonConvert.DeserializeObject<GetInboxPlayerMessagesResponse>(response);
        ScreenController.Instance.HideLoader();
        if (messagesResponse.IsStatusOk())
        {
            ScreenController.Instance.HideLoader();
            ScreenController.Instance.HideCurrentPopup(true);
            MapEvents.Instance.OnGetMessagesReceived(messagesResponse);
        }
        else
        {
            RestController.Instance.responseHandler.BaseResponseError(messagesResponse);
        }
    }


}
