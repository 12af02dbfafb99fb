/*
 * Holds a fixed table from popup name to three top-panel flags: whether the panel, the JalviDor
 * money widget and the real-money widget show while that popup is open. Lookups use the
 * dictionary's default ordinal, case-sensitive string comparison, so a name must match its key
 * exactly. Any name not in the table gets all three flags false.
 */
using System.Collections.Generic;

public static class TopPanelVisibilityBindings
{
    /// <summary>
    /// Keys are popup names, and each value's arguments follow the column comment below. A popup
    /// missing from this table has everything hidden.
    /// </summary>
    private static Dictionary<string, PopupTopPanelSettings> bindings = new Dictionary<string, PopupTopPanelSettings>()
    {
        // ShowTopPanel, ShowJalviDorMoney, ShowRealMoney
        { "AnalyticCenterPopup",                        new PopupTopPanelSettings(true,  true,  false) },
        { "CityMapSettingsPopup",                       new PopupTopPanelSettings(true,  true,  false) },
        { "ConstructionInfoPopup",                      new PopupTopPanelSettings(true,  true,  true ) },
        { "ConstructionPopup",                          new PopupTopPanelSettings(true,  true,  false) },
        { "ConstructionCompletePopup",                  new PopupTopPanelSettings(true,  true,  true ) },
        { "CreateMessagePopup",                         new PopupTopPanelSettings(false, false, false) },
        { "DesignTemplatePopup",                        new PopupTopPanelSettings(true,  true,  false) },
        { "EmailInboxPopup",                            new PopupTopPanelSettings(true,  true,  false) },
        { "MarketingActionsPopup",                      new PopupTopPanelSettings(true,  false, false) },
        { "NewsletterSmsPopup",                         new PopupTopPanelSettings(true,  true,  false) },
        { "SocialMediaBuldingPopup",                    new PopupTopPanelSettings(true,  true,  false) },
        { "StoreBuildingPopup",                         new PopupTopPanelSettings(false, false, false) },
        { "TrophyRoomPopup",                            new PopupTopPanelSettings(true,  true,  false) },
        { "VirtualWalletExpandedHistoryPopup",          new PopupTopPanelSettings(true,  false, false) },
        { "VirtualWalletPopup",                         new PopupTopPanelSettings(true,  true,  false) },
        { "NewsletterConnectToPhonePopup",              new PopupTopPanelSettings(true,  false, false) },
        { "NewsletterConnectToGmailPopup",              new PopupTopPanelSettings(true,  false, false) },
        { "DailyBonusPopup",                            new PopupTopPanelSettings(false, false, false) },
        { "BuyJalvidorMoneyPopup",                       new PopupTopPanelSettings(true,  true,  true ) },
        { "AddOwnDomainPopup",                          new PopupTopPanelSettings(false, true,  false) },
        { "NewsletterConnectToYahooPopup",              new PopupTopPanelSettings(true,  false, false) },
        { "UserProfilePopup",                           new PopupTopPanelSettings(false, false, false) },
        { "MarketingActionsStuffPopup",                 new PopupTopPanelSettings(true,  false, false) },
        { "AcademySocialNetworksPopup",                 new PopupTopPanelSettings(false, true,  false) },
        { "AcademyVideosPopup",                         new PopupTopPanelSettings(false, false, false) },
        { "YourStoreReadyPopup",                        new PopupTopPanelSettings(false, false, false) },
        { "MissionsPopup",                              new PopupTopPanelSettings(false, true,  false) },
    };

    /// <summary>
    /// Starts from an all-false default and replaces it only for known names.
    /// "ConstructionInfoPopup" yields true, true, true, while an unknown name or "UserProfilePopup"
    /// yields false, false, false. A known name returns the stored instance itself, so changing its
    /// setters alters later lookups of that popup. A null name throws, because Dictionary rejects
    /// null keys.
    /// </summary>
    public static PopupTopPanelSettings GetTopPanelSettingsForPopup(string popupName)
    {
        PopupTopPanelSettings topPanelSettigs = new PopupTopPanelSettings(false, false, false);

        if(bindings.ContainsKey(popupName))
        {
            bindings.TryGetValue(popupName, out topPanelSettigs);
        }

        return topPanelSettigs;
    }
}

/// <summary>
/// Plain record of the three visibility flags; the constructor takes them in the same order as the
/// table's column comment.
/// </summary>
public class PopupTopPanelSettings
{
    public bool ShowTopPanel { get; set; }
    public bool ShowJalviDorMoney { get; set; }
    public bool ShowRealMoney { get; set; }

    public PopupTopPanelSettings(bool showTopPanel, bool showJalviDorMoney, bool showRealMoney)
    {
        ShowTopPanel = showTopPanel;
        ShowJalviDorMoney = showJalviDorMoney;
        ShowRealMoney = showRealMoney;
    }
}
