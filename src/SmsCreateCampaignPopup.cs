/*
 * Holder popup for building an SMS campaign. It keeps the bundle it was opened with so that its
 * panels can read the chosen template, and it exposes a static instance. Visibility is switched
 * through its CanvasGroup: hiding shows the loader and showing hides it. Closing clears the send
 * marks on all shared device contacts.
 */
using DG.Tweening;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class SmsCreateCampaignPopup : BasePopup
{
    [HideInInspector]
    public Bundle SmsCampaignItemData { get; private set; }

    private CanvasGroup _canvasGroup;
    [SerializeField] private SmsNewCampaignCreatedPanel smsNewCampaignCreatedPanel;

    private static SmsCreateCampaignPopup _instance;

    public static SmsCreateCampaignPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        CacheComponents();
        HidePopup();
    }

    private void CacheComponents()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public override void OnStartPopup(Bundle bundle)
    {
        // Stores the bundle without calling the base class. That call happens with null in
        // ShowPopup.
        SmsCampaignItemData = bundle;
    }

    public void DeselectSelectedContacts()
    {
        // Resets only the selection flags. Unlike NewsletterSmsPopup, it keeps the contacts list
        // itself.
        foreach (GetContactsResponse.Contact c in UserData.Instance.DeviceContacts)
        {
            if (c.isSelectedToSend)
            {
                c.isSelectedToSend = false;
            }
        }
    }

    public void ShowPopup()
    {
        ScreenController.Instance.HideLoader();

        _canvasGroup.alpha = 1f;
        _canvasGroup.blocksRaycasts = true;

        base.OnStartPopup(null);
    }

    public void HidePopup()
    {
        ScreenController.Instance.ShowLoader();

        _canvasGroup.alpha = 0f;
        _canvasGroup.blocksRaycasts = false;
    }

    public void OnClosePopup()
    {
        DeselectSelectedContacts();
        ScreenController.Instance.HideCurrentPopup(true);
    }

    public SmsNewCampaignCreatedPanel GetSmsNewCampaignCreatedPanel()
    {
        return smsNewCampaignCreatedPanel;
    }
}
