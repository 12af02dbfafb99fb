/// <summary>
/// Shared literals for the newsletter and SMS code: building type keys, a campaign name suffix, a
/// queue status value, contact source ids and display labels.
/// </summary>
public class NewsletterSmsConstants {
	public const string BuildingTypeEmail = "email";
	public const string BuildingTypeSms = "sms";
	public const string CREATE_CAMPAIGN_POSTFIX = " campaign";
	public const int PUT_INTO_QUEUE_STATUS = 3;
	public const int GmailContactsID = 2;
	public const int YahooContactsID = 12;
	public const int PhoneContactsID = 100;
	public const string TEXT_EMAIL = "E-mail";
	public const string TEXT_SMS = " Phone";
}
