/// <summary>
/// Holds popup identifiers as string constants, each value an exact copy of its field name, grouped
/// roughly by the building or flow that opens them. Since each value equals its name, nameof on the
/// field would give the same text, but the literal stays fixed even if a field is renamed. Being
/// const, the values are compiled into every caller.
/// </summary>
public static class PopupKeys
{
	/// <summary>
	/// Store creation progress, ready state and link popups.
	/// </summary>
	public const string StoreInProcessPopup = "StoreInProcessPopup";

	public const string YourStoreReadyPopup = "YourStoreReadyPopup";

	public const string StoreLinkPopup = "StoreLinkPopup";

	/// <summary>
	/// Construction flow: choose, info, complete.
	/// </summary>
	public const string ConstructionPopup = "ConstructionPopup";

	public const string ConstructionInfoPopup = "ConstructionInfoPopup";

	public const string ConstructionCompletePopup = "ConstructionCompletePopup";

	/// <summary>
	/// Social media building and store building popups, including the stuff list and detail.
	/// </summary>
	public const string SocialMediaBuldingPopup = "SocialMediaBuldingPopup";

	public const string StoreBuildingPopup = "StoreBuildingPopup";

	public const string StoreBuildingStuffListPopup = "StoreBuildingStuffListPopup";

	public const string StoreBuildingStuffDetailPopup = "StoreBuildingStuffDetailPopup";

	/// <summary>
	/// Building upgrade, then store name and logo change.
	/// </summary>
	public const string UpgradeBuildingPopup = "UpgradeBuildingPopup";

	public const string ChangeStoreNameAndLogoPopup = "ChangeStoreNameAndLogoPopup";

	/// <summary>
	/// Analytics center views: main, detail, bar detail, track keys and 3D.
	/// </summary>
	public const string AnalyticCenterPopup = "AnalyticCenterPopup";

	public const string AnalyticCenterDetailPopup = "AnalyticCenterDetailPopup";

	public const string AnalyticCenterBarDetailPopup = "AnalyticCenterBarDetailPopup";

	public const string AnalyticTrackKeysPopup = "AnalyticTrackKeysPopup";

	public const string AnalyticCenter3DPopup = "AnalyticCenter3DPopup";

	/// <summary>
	/// Daily bonus and the two academy popups.
	/// </summary>
	public const string DailyBonusPopup = "DailyBonusPopup";

	public const string AcademySocialNetworksPopup = "AcademySocialNetworksPopup";

	public const string AcademyVideosPopup = "AcademyVideosPopup";

	/// <summary>
	/// Own domain purchase and its success popup.
	/// </summary>
	public const string AddOwnDomainPopup = "AddOwnDomainPopup";

	public const string PurchaseDomainSuccessfulPopup = "PurchaseDomainSuccessfulPopup";

	/// <summary>
	/// Virtual wallet, its expanded and plain history, and airport delivery.
	/// </summary>
	public const string VirtualWalletPopup = "VirtualWalletPopup";

	public const string VirtualWalletExpandedHistoryPopup = "VirtualWalletExpandedHistoryPopup";

	public const string VirtualWalletHistoryPopup = "VirtualWalletHistoryPopup";

	public const string AirportDeliveryPopup = "AirportDeliveryPopup";

	/// <summary>
	/// Email inbox, message detail and message creation.
	/// </summary>
	public const string EmailInboxPopup = "EmailInboxPopup";

	public const string InboxMessageDetailPopup = "InboxMessageDetailPopup";

	public const string CreateMessagePopup = "CreateMessagePopup";

	/// <summary>
	/// Jalvidor money purchase and the not-enough-money popup.
	/// </summary>
	public const string BuyJalvidorMoneyPopup = "BuyJalvidorMoneyPopup";

	public const string NotEnoughJalvidorMoneyPopup = "NotEnoughJalvidorMoneyPopup";

	/// <summary>
	/// Newsletter and SMS flow, from collection and subscription popups through recipients, product
	/// lists, sent messages, phone, Gmail and Yahoo connection, archive resend and contact list
	/// states, ending with the SMS campaign popup.
	/// </summary>
	public const string NewsletterSmsPopup = "NewsletterSmsPopup";

	public const string NewsletterAddCollectionPopup = "NewsletterAddCollectionPopup";

	public const string NewsletterLOCToSubscribePopup = "NewsletterLOCToSubscribePopup";

	public const string NewsletterLOCUnsubscribedPopup = "NewsletterLOCUnsubscribedPopup";

	public const string NewsletterAddRecipientsPopup = "NewsletterAddRecipientsPopup";

	public const string NewsletterListOfProductsPopup = "NewsletterListOfProductsPopup";

	public const string NewsletterListOfProductsToSelectPopup = "NewsletterListOfProductsToSelectPopup";

	public const string NewsletterMessagesSentPopup = "NewsletterMessagesSentPopup";

	public const string NewsletterConnectToPhonePopup = "NewsletterConnectToPhonePopup";

	public const string NewsletterConnectToGmailPopup = "NewsletterConnectToGmailPopup";

	public const string NewsletterConnectToYahooPopup = "NewsletterConnectToYahooPopup";

	public const string NewsletterArchiveResendPopup = "NewsletterArchiveResendPopup";

	public const string NewsletterSmsListOfContactsEmptyPopup = "NewsletterSmsListOfContactsEmptyPopup";

	public const string NewsletterSmsContactsUpdatedPopup = "NewsletterSmsContactsUpdatedPopup";

	public const string SmsCreateCampaignPopup = "SmsCreateCampaignPopup";

	/// <summary>
	/// Account and settings popups: terms, password, city map settings and logout.
	/// </summary>
	public const string TermsAndConditionsPopup = "TermsAndConditionsPopup";

	public const string ChangePasswordPopup = "ChangePasswordPopup";

	public const string CityMapSettingsPopup = "CityMapSettingsPopup";

	public const string CityMapSettingsLogoutPopup = "CityMapSettingsLogoutPopup";

	/// <summary>
	/// Web view, marketing actions, and the Facebook share and page choice popups.
	/// </summary>
	public const string WebViewPopup = "WebViewPopup";

	public const string MarketingActionsPopup = "MarketingActionsPopup";

	public const string MarketingActionsStuffPopup = "MarketingActionsStuffPopup";

	public const string FacebookSharePopup = "FacebookSharePopup";

	public const string FacebookChoosePagePopup = "FacebookChoosePagePopup";

	/// <summary>
	/// Design template and preview, trophy room and achievement detail, profile, missions and level
	/// up.
	/// </summary>
	public const string DesignTemplatePopup = "DesignTemplatePopup";

	public const string DesignTemplatePreviewPopup = "DesignTemplatePreviewPopup";

	public const string TrophyRoomPopup = "TrophyRoomPopup";

	public const string AchivementDetailPopup = "AchivementDetailPopup";

	public const string UserProfilePopup = "UserProfilePopup";

	public const string MissionsPopup = "MissionsPopup";

	public const string LevelUpPopup = "LevelUpPopup";

	/// <summary>
	/// Connection lost on the loading screen, the animated trophy and the email confirmation
	/// resend.
	/// </summary>
	public const string LoadingScreenConnectionLostPopup = "LoadingScreenConnectionLostPopup";

	public const string TrophyAnimatedPopup = "TrophyAnimatedPopup";

	public const string EmailResendConfirmationPopup = "EmailResendConfirmationPopup";

	/// <summary>
	/// General popups: stuff choose list, title message, connection lost, email change, language
	/// settings and confirmation, and avatar.
	/// </summary>
	public const string StoreBuildingStuffChooseListPopup = "StoreBuildingStuffChooseListPopup";

	public const string TitleMessagePopup = "TitleMessagePopup";

	public const string ConnectionLostPopup = "ConnectionLostPopup";

	public const string ChangeEmailPopup = "ChangeEmailPopup";

	public const string LanguageSettingsPopup = "LanguageSettingsPopup";

	public const string ConfirmLanguageChangePopup = "ConfirmLanguageChangePopup";

	public const string UserAvatarPopup = "UserAvatarPopup";
}
