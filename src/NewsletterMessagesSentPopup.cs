/*
 * Shows how many newsletter messages were sent, then closes itself after two seconds. OnStartPopup
 * reads the count from the bundle and starts a coroutine that builds the text, waits, and hides
 * the current popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NewsletterMessagesSentPopup : BasePopup
{
    [SerializeField]
    Text _messagesSentText;

    const int SHOW_POPUP_TIME_DURATION_SEC = 2;

    int _numberOfSentMessages;

    public override void OnStartPopup(Bundle bundle)
    {
        _numberOfSentMessages = bundle.GetValueInt("newsletter_sms_number_of_sent_messages_bundle_key");
        StartCoroutine(ShowPopupForAWhile());
    }

    IEnumerator ShowPopupForAWhile()
    {
        string messageText = string.Empty;

		// Channel and count choose the localized word: 3 gives "3" plus the plural string, while 1
		// or 0 gives the singular. An unknown channel shows the bare number.
		switch (UserData.Instance.NewsletterSmsBuildingType)
		{
		case "email":

			messageText = _numberOfSentMessages > 1 ? " " + I2.Loc.ScriptLocalization.sms_newsletter_messages_str: " " +  I2.Loc.ScriptLocalization.sms_newsletter_message_str;
			break;
		case "sms":
			messageText = _numberOfSentMessages > 1 ? " " + I2.Loc.ScriptLocalization.sms_newsletter_sms_messages_str: " " +  I2.Loc.ScriptLocalization.sms_newsletter_sms_message_str; 
			break;
		default:
			break;
		}
        
		_messagesSentText.text = _numberOfSentMessages + messageText;
        // WaitForSeconds runs on scaled time, so the delay changes with Time.timeScale.
        yield return new WaitForSeconds(SHOW_POPUP_TIME_DURATION_SEC);

        ScreenController.Instance.HideCurrentPopup(true);
    }
}
