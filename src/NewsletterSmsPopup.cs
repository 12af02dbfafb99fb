/*
 * Drives the city-map popup shared by the SMS and newsletter buildings. The building type read in
 * OnStartPopup decides which set of panels, scroll view, connect panel and level panel is used,
 * and every later call depends on it. Level data and offered upgrades come in as JSON strings.
 * They pick the current level record, which sets the recipients cap in UserData, and they fill the
 * level panel. A static instance set in Awake lets item scripts reach the popup. Visibility goes
 * through the CanvasGroup, with the loader always shown while the popup is hidden.
 */
using DG.Tweening;
using I2.Loc;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewsletterSmsPopup : BasePopup
{
    [SerializeField]
    private RectTransform smsAccessPanel;
    [SerializeField]
    private RectTransform emailsAccessPanel;
    [SerializeField]
    private RectTransform smsArchive;
    [SerializeField]
    private RectTransform emailsArchive;

    [SerializeField]
    private GameObject smsPanel;
    [SerializeField]
    private GameObject emailPanel;

    [SerializeField]
    private GameObject smsAccessBodyPanel;
    [SerializeField]
    private GameObject emailAccessBodyPanel;

    [SerializeField]
    private GameObject smsArchiveBodyPanel;
    [SerializeField]
    private GameObject emailArchiveBodyPanel;

    [SerializeField]
    private BuildingUpdatesPanel smsBuildingUpdatesPanel;
    [SerializeField]
    private BuildingUpdatesPanel newsletterBuildingUpdatesPanel;

    /// <summary>
    /// Reassigned in OnStartPopup to whichever access panel matches the building type.
    /// </summary>
    public RectTransform PanelAccessToEmailsSms;
    public RectTransform PanelArchive;
    [SerializeField] private Text titleText;

    [SerializeField]
    private ConnectToPanel connectToSmsPanel;
    [SerializeField]
    private ConnectToPanel connectToNewsletterPanel;

    [SerializeField]
    private ScrollRect smsBodyPanelScrollRect;
    [SerializeField]
    private ScrollRect emailBodyPanelScrollRect;

    [SerializeField]
    private Sprite tabActiveSprite;
    [SerializeField]
    private Sprite tabDisableSprite;

    [SerializeField]
    private Image tabRootPanel;
    [SerializeField]
    private Image tabEmailsPanel;
    [SerializeField]
    private Image tabArchivePanel;

    private CanvasGroup _canvasGroup;
    private GameObject _accessToEmailsSmsBodyPanel;
    private GameObject _archiveBodyPanel;
    /// <summary>
    /// The level record found in SetCurrentBuildingLevelData or passed in by UpgradeLevelData. Its
    /// main_qualifier_max_value becomes the recipients cap.
    /// </summary>
    private BaseRefBookResponse.BuildingLevel currentAvailableUpgradeBuildingLevelData;
    private BuildingServerEnum type;
    private static NewsletterSmsPopup _instance;
    
    public static NewsletterSmsPopup Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // Set on wake, before the popup is opened, so that MediaBuildingItem and SmsArchiveItem
        // can reach this popup through Instance.
        _instance = this;
        _canvasGroup = GetComponent<CanvasGroup>();
        // Starts hidden, which also turns the loader on until ShowPopup runs.
        HidePopup();
    }

    private void CacheComponents()
    {
        _accessToEmailsSmsBodyPanel = IsSmsBuilding() ? smsAccessBodyPanel : emailAccessBodyPanel;
        _archiveBodyPanel = IsSmsBuilding() ? smsArchiveBodyPanel : emailArchiveBodyPanel;
        smsPanel.SetActive(IsSmsBuilding());
        emailPanel.SetActive(!IsSmsBuilding());
    }

    public override void OnStartPopup(Bundle bundle)
    {
        // This must come first, because CacheComponents, the title and every IsSmsBuilding check
        // below read type.
        type = (BuildingServerEnum)bundle.GetValueObject("newsletter_buidling_type_bundle_key");

        CacheComponents();

        if (IsSmsBuilding())
        {
            titleText.text = ScriptLocalization.title_city_map_sms;
        }
        else
        {
            titleText.text = ScriptLocalization.title_city_map_newsletter;
        }
        smsAccessPanel.gameObject.SetActive(IsSmsBuilding());
        smsArchive.gameObject.SetActive(IsSmsBuilding());
        emailsAccessPanel.gameObject.SetActive(!IsSmsBuilding());
        emailsArchive.gameObject.SetActive(!IsSmsBuilding());
        PanelAccessToEmailsSms = IsSmsBuilding() ? smsAccessPanel : emailsAccessPanel;
        PanelArchive = IsSmsBuilding() ? smsArchive : emailsArchive;

        int buildingLevelCount = bundle.GetValueInt("building_level_count_bundle_key");
        BaseRefBookResponse levelData = JsonConvert.DeserializeObject<BaseRefBookResponse>(bundle.GetValueStr("newsletter_building_level_data_bundle_key"));
        GetAvailableUpgradesResponse availbaleUpgrades = JsonConvert.DeserializeObject<GetAvailableUpgradesResponse>(bundle.GetValueStr("newsletter_available_upgrades_bundle_key"));
        Dictionary<string, BaseRefBookResponse.BuildingLevel> buildingLevels = null;

        // Passes count - 1, and the lookup then searches for key count. For example, a count of 3
        // looks up level "3".
        buildingLevels = SetCurrentBuildingLevelData(type, buildingLevelCount - 1, levelData);

        // This needs a level record for the type and count to exist. Otherwise it dereferences a
        // null or leftover record.
        SetMaxReceipients(type, currentAvailableUpgradeBuildingLevelData);

        // Passes the count as the current level, so level slots 0 to count - 1 show as built.
        GetBuildingUpdatesPanel().Init(buildingLevels, availbaleUpgrades, buildingLevelCount, type);
        
        if(!IsSmsBuilding())
        {
            TutorialController.Instance.SetConnectToPhoneRt(connectToNewsletterPanel.GetConnectButtonRt());
        }
        else
        {
            TutorialController.Instance.SetConnectToPhoneRt(connectToSmsPanel.GetConnectButtonRt());
        }
        TutorialController.Instance.SetBuildingType(type);
        base.OnStartPopup(bundle);
    }

    public void ShowPopup()
    {
        // The opposite of HidePopup: the loader goes away once the popup becomes visible and takes
        // input.
        ScreenController.Instance.HideLoader();

        _canvasGroup.alpha = 1f;
        _canvasGroup.blocksRaycasts = true;

        if (type == BuildingServerEnum.sms)
            TutorialController.Instance.ShowTutorialById("sms_");

        if (type == BuildingServerEnum.newsletter)
            TutorialController.Instance.ShowTutorialById("newsletter_");
    }

    public void HidePopup()
    {
        ScreenController.Instance.ShowLoader();

        _canvasGroup.alpha = 0f;
        _canvasGroup.blocksRaycasts = false;
    }

    public void OnTabAccesToEmailsSmsClick()
    {
        NewsletterSmsEvents.OnTabAccesToEmailsSmsClick();

        SetTabVisibility(true);
        // Sending the other panel to the first sibling draws it behind, so the chosen panel and
        // its tab end up on top.
        PanelArchive.SetAsFirstSibling();
        _archiveBodyPanel.SetActive(false);
        _accessToEmailsSmsBodyPanel.SetActive(true);
    }

    public void OnTabAchiveClick()
    {
        NewsletterSmsEvents.OnTabAchiveClick();

        SetTabVisibility(false);
        PanelAccessToEmailsSms.SetAsFirstSibling();
        _accessToEmailsSmsBodyPanel.SetActive(false);
        _archiveBodyPanel.SetActive(true);
    }

    /// <summary>
    /// The active tab is moved last among its siblings so it draws above the inactive one, and it
    /// gets the active sprite.
    /// </summary>
    private void SetTabVisibility(bool isEmailTab)
    {
        if (isEmailTab)
        {
            tabEmailsPanel.GetComponent<RectTransform>().SetAsLastSibling();
            tabEmailsPanel.sprite = tabActiveSprite;
            tabArchivePanel.GetComponent<RectTransform>().SetAsFirstSibling();
            tabArchivePanel.sprite = tabDisableSprite;
        }
        else
        {
            tabEmailsPanel.GetComponent<RectTransform>().SetAsFirstSibling();
            tabEmailsPanel.sprite = tabDisableSprite;
            tabArchivePanel.GetComponent<RectTransform>().SetAsLastSibling();
            tabArchivePanel.sprite = tabActiveSprite;
        }
    }

    public void OnWatchButtonClick()
    {
        // Academy videos can only be watched once the academy exists on the map. Otherwise a
        // warning toast is shown.
        bool isAcademyBuild = Environment.Instance.IsBuild(BuildingType.ACADEMY);

        if(!isAcademyBuild)
        {
            ScreenController.Instance.toast.ShowToast(ScriptLocalization.Get("popup_academy_building_is_not_created"), SFErrorType.warning, 2);
            return;
        }

        SocialMediaBuldingPopup.GoToAcademyVideos(100, UserData.Instance.NewsletterSmsBuildingType);
    }

    public void OnClosePopup()
    {
        // Empties the shared contacts list before closing, so the next opening starts without
        // contacts. The balance is then fetched again from the server.
        ClearDeviceContacts();
        ScreenController.Instance.HideCurrentPopup(true);
        EconomyController.Instance.RefreshUserBalanceFromServer(null);        
    }

    private void ClearDeviceContacts()
    {
        UserData.Instance.DeviceContacts.Clear();
    }

    private Dictionary<string, BaseRefBookResponse.BuildingLevel> SetCurrentBuildingLevelData(BuildingServerEnum buildingType, int currentLevel, BaseRefBookResponse resp)
    {
        Dictionary<string, BaseRefBookResponse.BuildingLevel> previousLevel = null;
        // Outer keys are building type numbers as strings, and inner keys are level numbers as
        // strings.
        Dictionary<string, Dictionary<string, BaseRefBookResponse.BuildingLevel>> buildingLevels = resp.data.refbooks.building_levels;

        string key = ((int)buildingType).ToString();

        foreach (var item in buildingLevels)
        {
            if (item.Key.Equals(key))
            {
                previousLevel = item.Value;

                foreach (var levelData in previousLevel)
                {
                    if (levelData.Key.Equals((currentLevel + 1).ToString()))
                    {
                        currentAvailableUpgradeBuildingLevelData = levelData.Value;
                    }
                }
            }
        }

        // Returns the level map for this building type, or null if the type has no entry. If no
        // level matches, the current-level field keeps its earlier value.
        return previousLevel;
    }

    /// <summary>
    /// Called after an upgrade is confirmed, so the new level's cap replaces the old one.
    /// </summary>
    public void UpgradeLevelData(BaseRefBookResponse.BuildingLevel currentAvailableUpgradeBuildingLevelData)
    {
        this.currentAvailableUpgradeBuildingLevelData = currentAvailableUpgradeBuildingLevelData;

        SetMaxReceipients(type, currentAvailableUpgradeBuildingLevelData);
    }

    private void SetMaxReceipients(BuildingServerEnum type, BaseRefBookResponse.BuildingLevel currentAvailableUpgradeBuildingLevelData)
    {
        // The cap stays a string and goes into UserData only for newsletter or sms types.
        string max = currentAvailableUpgradeBuildingLevelData.main_qualifier_max_value;
        if (type == BuildingServerEnum.newsletter)
        {
            UserData.Instance.NewsletterMaxNofRecipients = max;
        }
        else if (type == BuildingServerEnum.sms)
        {
            UserData.Instance.SmsMaxNofRecipients = max;
        }
    }

    public void SetScrollerDown()
    {
        // Tweens the vertical position of the active body scroll to 0, its bottom, over one
        // second.
        DOTween.To(() => GetBodyPanelScrollRectNormalizedPositon(),
        x => SetBodyPanelScrollRectNormalizedPositon(x), 0.0f, 1.0f);
    }

    private void SetBodyPanelScrollRectNormalizedPositon(float value)
    {
        if(!IsSmsBuilding())
        {
            emailBodyPanelScrollRect.verticalNormalizedPosition = value;
        }
        else
        {
            smsBodyPanelScrollRect.verticalNormalizedPosition = value;
        }
    }

    private float GetBodyPanelScrollRectNormalizedPositon()
    {
        if (!IsSmsBuilding())
        {
            return emailBodyPanelScrollRect.verticalNormalizedPosition;
        }
        else
        {
            return smsBodyPanelScrollRect.verticalNormalizedPosition;
        }
    }

    public void ConnectToPanelOnPhoneClick()
    {
        if(!IsSmsBuilding())
        {
            connectToNewsletterPanel.OnPhoneClick();
        }
        else
        {
            connectToSmsPanel.OnPhoneClick();
        }
    }

    public BuildingServerEnum GetBuildingType()
    {
        return type;
    }

    public bool IsSmsBuilding()
    {
        return (type == BuildingServerEnum.sms);
    }

    public BuildingUpdatesPanel GetBuildingUpdatesPanel()
    {
        if (IsSmsBuilding())
        {
            return smsBuildingUpdatesPanel;
        }
        else
        {
            return newsletterBuildingUpdatesPanel;
        }
    }
}
