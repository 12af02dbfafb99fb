/*
 * Fills one archive row from campaign data and then fetches its template text. InitItem sets the
 * counts, date, category and index, starts the icon download, and requests the template by id
 * twice: once through RestController and once directly with ObservableWWW. The callback of the
 * direct request sets the title, the description and whether the resend button is enabled. The
 * resend click checks the email or SMS cooldown and either shows a toast with the minutes left or
 * opens the resend popup with the campaign's UTM id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Newtonsoft.Json;
using UniRx;
using System;
using I2.Loc;

public class NewsletterArchiveItem : MonoBehaviour, IArchiveItem
{
    private string AMOUNT_OF_PEOPLE_POSTFIX = string.Empty;
    private string AMOUNT_OF_PERSON_POSTFIX = string.Empty;

    [Header("Resend Message Panel")]
    [SerializeField] private Text _title;
    [SerializeField] private Text _message;
    [SerializeField] private Text _categoryName;
    [SerializeField] private RawImage _iconImage;
    [SerializeField] private Button _sendButton;

    [Header("Statistics Panel")]
    [SerializeField] private Text _when;
    [SerializeField] private Text _sentTo;
    [SerializeField] private Text _cameToTheStore;

    private int _index;

    private string _utmCampaign;
    private int _templateId;

    private DateTime _dateTimeFromBeginning = new DateTime(1970,1,1);

    public void InitItem(int index, GetListOfCampaignsResponse.Campaigns campaign, string categoryIcon)
    {
        // The postfixes are read from localization at init time, so they follow the language in
        // use when the row is built.
        AMOUNT_OF_PEOPLE_POSTFIX = " " + I2.Loc.ScriptLocalization.title_newsletter_archive_people;
        AMOUNT_OF_PERSON_POSTFIX = " " + I2.Loc.ScriptLocalization.title_newsletter_archive_people;

        _index = index;
        _utmCampaign = campaign.utmCampaign;
        _templateId = campaign.templateId;

        _categoryName.text = campaign.categoryName;
        // The button starts enabled and stays so until the template response sets it from
        // is_active.
        _sendButton.interactable = true;

        // Example: 1 selects the person postfix; 0 or 5 select the people postfix.
        string ppl = campaign.numberOfUsersCome == 1 ? AMOUNT_OF_PERSON_POSTFIX : AMOUNT_OF_PEOPLE_POSTFIX;

        _cameToTheStore.text = campaign.numberOfUsersCome + ppl;

        string ppl2 = campaign.numberOfRecipients == 1 ? AMOUNT_OF_PERSON_POSTFIX : AMOUNT_OF_PEOPLE_POSTFIX;
        _sentTo.text = campaign.numberOfRecipients + ppl2;

        _when.text = GetSentDate(campaign.sentDate);

        StartCoroutine(LoadIconImageCoroutine(categoryIcon));
        // This request's result is not read by this class; the row's text is set by the direct
        // request in LoadCampaignDetailsFromServer.
        RestController.Instance.GetTemplatesOfEmailsById(UserData.Instance.NewsletterSmsBuildingType, _templateId);
        LoadCampaignDetailsFromServer();
    }

    private void LoadCampaignDetailsFromServer()
    {
        ObservableWWW.Get(URLHelper.GetTemplateEmailsSmsById(UserData.Instance.NewsletterSmsBuildingType, _templateId), URLHelper.GetDefaultAuthoriazationHeaders())
                .Subscribe(
                    x =>
                    {
                        GetTemplatesEmailsSmsResponse baseResponse = JsonConvert.DeserializeObject<GetTemplatesEmailsSmsResponse>(x);
                        if (baseResponse.IsStatusOk())
                        {
                            // Only the first template is used; an empty list or a failed status
                            // leaves the title and message as they are in the prefab.
                            if (baseResponse.data.templates.Count > 0)
                            {
                                GetTemplatesEmailsSmsResponse.Templates campaign = baseResponse.data.templates[0];
                                _title.text = _index + ". " + campaign.name;
                                _message.text = campaign.description;
                                _sendButton.interactable = campaign.is_active;
                            }
                        }
                    },
                    ex =>
                    {
                        // Errors are only printed, and the row keeps its default text.
                        print("+++ Error Campaign: " + ex.Message);
                    }
                );
    }

    /// <summary>
    /// Seconds since 1970-01-01 are cut to whole days, dropping the time of day. Example: 259300
    /// seconds is 3 days and 100 seconds, giving 01/04/1970. Zero or a negative value gives
    /// "Pending".
    /// </summary>
    private string GetSentDate(int sentTime)
    {
        if (sentTime > 0)
        {
            TimeSpan time = TimeSpan.FromSeconds(sentTime);
            // The quoted slashes keep '/' as the separator whatever the culture's date separator
            // is.
            return _dateTimeFromBeginning.AddDays(time.Days).ToString("MM'/'dd'/'yyyy");
        }
        else
        {
            return "Pending";
        }
    }

    private IEnumerator LoadIconImageCoroutine(string url)
    {
        using (WWW www = new WWW(url))
        {
            // Yielding the WWW suspends the coroutine until the download finishes or fails.
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                Texture2D texture = www.texture;
                yield return null;
                if (texture != null)
                {
                    _iconImage.texture = texture;
                }
            }
        }
    }

    public void OnResendMessageClick()
    {
        int minutesLeft = 0;

        SocialNetworkType socialNetworkType = SocialNetworkType.email;
        bool isSmsBuilding = NewsletterSmsPopup.Instance.IsSmsBuilding();
        if (isSmsBuilding)
        {
            socialNetworkType = SocialNetworkType.sms;
        }

        // minutesLeft is filled by ref when the cooldown has not yet passed.
        if (!ShareHelper.IsCoolDawnAvailable(socialNetworkType, ref minutesLeft))
        {
            string text = ScriptLocalization.Get("popup_cooldown_newsletter_1_part");
            string end = ScriptLocalization.Get("popup_cooldown_newsletter_2_part");
            string res = string.Format("{0} {1} {2}", text, minutesLeft.ToString(), end);

            ScreenController.Instance.toast.ShowToast(res, SFErrorType.warning, 2f);
            return;
        }

        Bundle bundle = new Bundle();
        bundle.AddKey("newsletter_archive_utm_campaign_bundle_key", _utmCampaign);
        // The resend popup is told the type that matches the building type.
        bundle.AddKey("newsletter_archive_type_bundle_key", socialNetworkType.ToString());
        ScreenController.Instance.ShowPopupOnMapOver("NewsletterArchiveResendPopup", bundle);
    }

}
