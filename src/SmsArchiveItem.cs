/*
 * One row in the SMS campaign archive. It shows the recipient count and the send date from the
 * campaign, then loads the template text over HTTP to fill the title and message and to enable or
 * disable resending. A resend click first checks the channel cooldown and then opens the resend
 * confirmation popup with this campaign's id.
 */
using UnityEngine;
using UniRx;
using Newtonsoft.Json;
using UnityEngine.UI;
using System;
using I2.Loc;

public class SmsArchiveItem : MonoBehaviour, IArchiveItem
{
    [SerializeField]
    private Text _title;

    [SerializeField]
    private Text _message;

    [SerializeField]
    private Button _sendButton;

    [Header("Statistics Panel")]
    [SerializeField]
    private Text _when;
    [SerializeField]
    private Text _sentTo;

    private string _utmCampaign;
    private int _templateId;

    /// <summary>
    /// Both postfixes are filled in InitItem from the same localized text, so the singular and
    /// plural forms read the same.
    /// </summary>
    private string AMOUNT_OF_PEOPLE_POSTFIX = string.Empty;
    private string AMOUNT_OF_PERSON_POSTFIX = string.Empty;
    /// <summary>
    /// The Unix epoch. Send times are seconds counted from this date.
    /// </summary>
    private DateTime _dateTimeFromBeginning = new DateTime(1970, 1, 1);

    public void InitItem(int index, GetListOfCampaignsResponse.Campaigns campaign, string categoryIcon)
    {
        AMOUNT_OF_PEOPLE_POSTFIX = " " + ScriptLocalization.title_newsletter_archive_people;
        AMOUNT_OF_PERSON_POSTFIX = " " + ScriptLocalization.title_newsletter_archive_people;
        _utmCampaign = campaign.utmCampaign;
        _templateId = campaign.templateId;
        // Starts enabled. The template response may turn it off later.
        _sendButton.interactable = true;
        string postFix = campaign.numberOfRecipients == 1 ? AMOUNT_OF_PERSON_POSTFIX : AMOUNT_OF_PEOPLE_POSTFIX;
        _sentTo.text = campaign.numberOfRecipients + postFix;
        _when.text = GetSentDate(campaign.sentDate);
        // Also asks RestController for the same template, apart from the direct request made next.
        RestController.Instance.GetTemplatesOfEmailsById(UserData.Instance.NewsletterSmsBuildingType,_templateId);

        LoadCampaignDetailsFromServer();

    }


    /// <summary>
    /// Keeps whole days only. For example, 172800 seconds is 2 days, which gives 01/03/1970. A
    /// value of zero or less means the campaign has not been sent, which gives "Pending".
    /// </summary>
    private string GetSentDate(int sentTime)
    {
        if(sentTime > 0)
        {
            TimeSpan ts = TimeSpan.FromSeconds(sentTime);

            return _dateTimeFromBeginning.AddDays(ts.Days).ToString("MM'/'dd'/'yyyy");
        }
        else
        {
            return "Pending";
        }
        
       
    }

    private void LoadCampaignDetailsFromServer()
    {
        IObservable<string> request = ObservableWWW.Get(URLHelper.GetTemplateEmailsSmsById(UserData.Instance.NewsletterSmsBuildingType,_templateId), URLHelper.GetDefaultAuthoriazationHeaders());
        request.Subscribe
        (ex =>
        {
            GetTemplatesEmailsSmsResponse resp = JsonConvert.DeserializeObject<GetTemplatesEmailsSmsResponse>(ex);
            if (resp.IsStatusOk())
            {
                // Only the first template is used, and an empty list leaves the texts unchanged.
                if(resp.data.templates.Count > 0)
                {
                    GetTemplatesEmailsSmsResponse.Templates campTemplates = resp.data.templates[0];
                    _title.text = "SMS #" + campTemplates.name;
                    _message.text = campTemplates.descriptionSms;
                    // An inactive template can't be resent.
                    _sendButton.interactable = campTemplates.is_active;
                }
                
            }
        },
        ex =>
        {
            // Failures are only logged, so the row keeps empty texts and stays enabled.
            print("+++ Error Campaign: " + ex.Message);
        }

        );
    }

    public void OnSendMessageClick()
    {
        int cooldawnPostTime = 0;
        // The cooldown channel follows the popup's building type, which is email unless it is the
        // SMS building.
        SocialNetworkType socialNetworkType = SocialNetworkType.email;
        bool isSMS = NewsletterSmsPopup.Instance.IsSmsBuilding();

        if (isSMS)
        {
            socialNetworkType = SocialNetworkType.sms;
        }


        // When the channel is still on cooldown, cooldawnPostTime is filled in by reference and
        // goes into the warning toast.
        bool isCooldawnAvailable = ShareHelper.IsCoolDawnAvailable(socialNetworkType, ref cooldawnPostTime);


        if (!isCooldawnAvailable)
        {
            string first_part = ScriptLocalization.Get("popup_cooldown_sms_1_part");
            string second_part = ScriptLocalization.Get("popup_cooldown_sms_2_part");
            string toast_txt = string.Format("{0} {1} {2}", first_part, cooldawnPostTime, second_part);
            ScreenController.Instance.toast.ShowToast(toast_txt, SFErrorType.warning, 2f);
            return;
        }

        Bundle bundle = new Bundle();
        bundle.AddKey("newsletter_archive_utm_campaign_bundle_key", _utmCampaign);

        // The type is always "sms", so the resend popup records the SMS cooldown once the campaign
        // is queued.
        bundle.AddKey("newsletter_archive_type_bundle_key", "sms");
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterArchiveResendPopup", bundle);
    }
}
