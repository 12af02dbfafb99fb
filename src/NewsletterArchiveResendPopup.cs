/*
 * Asks for confirmation before an archived campaign is sent again. It queues the campaign on the
 * server and, when the server responds, records the send time as the start of the cooldown for
 * that channel. It reads the campaign id and the channel ("sms" or "email") from the bundle when
 * it opens. It listens for the queue response only while it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsletterArchiveResendPopup : BasePopup
{
    private string _utmCampaign;
    private string mediaType;

    private void OnEnable()
    {
        // Pairing this with the unsubscribe in OnDisable keeps the handler from being added twice
        // over repeated show and hide cycles.
        RestEvents.Instance.UpdateCampaignPutIntoQueueResponseAction += OnPutInQueueSent;
    }

    private void OnDisable()
    {
        RestEvents.Instance.UpdateCampaignPutIntoQueueResponseAction -= OnPutInQueueSent;
    }

    public override void OnStartPopup(Bundle bundle)
    {
        _utmCampaign = bundle.GetValueStr("newsletter_archive_utm_campaign_bundle_key");
        mediaType = bundle.GetValueStr("newsletter_archive_type_bundle_key");
    }

    public void OnCancelClick()
    {
        ScreenController.Instance.HideCurrentPopup(true);
    }

    public void OnResendClick()
    {
        // The loader stays up until OnPutInQueueSent hides it.
        ScreenController.Instance.ShowLoader();
        UpdateCampaignPutIntoQueueRequest req = new UpdateCampaignPutIntoQueueRequest()
        {
            utmCampaign = _utmCampaign,
            status = NewsletterSmsConstants.PUT_INTO_QUEUE_STATUS
        };

        RestController.Instance.UpdateCampaignPutIntoQueue(req);
    }

    private void OnPutInQueueSent(BaseResponse baseResponse)
    {
        // Only "sms" and "email" store a cooldown time, so for any other type the popup just
        // closes.
        if(mediaType == "sms")
        {
            PlayerPrefsHelper.SaveCooldawnPostTime(SocialNetworkType.sms, DateFormatHelper.GetCurrentTimeInSeconds());
        }
        else if(mediaType == "email")
        {
            PlayerPrefsHelper.SaveCooldawnPostTime(SocialNetworkType.email, DateFormatHelper.GetCurrentTimeInSeconds());
        }
        ScreenController.Instance.HideLoader();
        ScreenController.Instance.HideCurrentPopup(true);
    }
}
